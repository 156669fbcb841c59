/*
 * Runs the player's mount as a level object that approaches the player, stands idle, wanders, or
 * makes a short forced dash. When built without gettingoff it calls MoveToPlayer, which picks a
 * free spot beside the player and tweens posx/posz toward it; otherwise it starts parked where it
 * is. Update then runs one behaviour per frame in priority order: a positive forceRun, the
 * approach (State 0), standing idle (idleState 0), or a timed wander that moves and resolves
 * collisions one axis at a time. Each time it comes to rest it writes its position and level name
 * to Game1.Globals, and startPosition anchors how far it may wander.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class PlayerHorse : LevelObject
    {
        /// <summary>
        /// Destination chosen by MoveToPlayer, always with Y 0; the approach ends once Position is
        /// within 1 unit of it on both X and Z.
        /// </summary>
        public Vector3 targetPosition = Vector3.Zero;
        /// <summary>
        /// Wander anchor, set at construction and again on arrival; a wander that starts more than
        /// 200 units from it heads straight back toward it.
        /// </summary>
        public Vector3 startPosition = Vector3.Zero;
        /// <summary>
        /// 0 while approaching the player; 1 once parked, either from construction with gettingoff
        /// or on arrival. Update treats any value other than 0 like 1.
        /// </summary>
        public int State;
        /// <summary>
        /// Position the tweens move the mount to. State 0 writes it back into Position each frame,
        /// so only the tweens move the mount.
        /// </summary>
        float posx, posz;

        /// <summary>
        /// Milliseconds left before switching between idle and wandering. While idle it counts down
        /// only when the player is more than 100 units away; while wandering it counts down every
        /// update.
        /// </summary>
        int idleTimer = 4000;

        /// <summary>
        /// Elapsed milliseconds of a forced dash. Any positive value takes priority over every
        /// other behaviour in Update, and the dash ends once the count passes 900.
        /// </summary>
        public int forceRun;

        /// <summary>
        /// 0 means standing and offering the mount button; any other value means wandering with
        /// Velocity.
        /// </summary>
        int idleState;

        /// <summary>
        /// gettingoff true starts the mount parked in place instead of approaching the player.
        /// collision sets the initial Collidable, but MoveToPlayer clears it again.
        /// </summary>
        public PlayerHorse(Vector3 position, bool gettingoff = false, bool collision = false, SpriteEffects se = SpriteEffects.None)
        {
            this.Name = "PlayerHorse";
            this.Position = position;
            startPosition = position;
            this.Collidable = collision;
            this.SaveToMap = false;
            this.Se = se;

            // Sprite sheet row: 0 by default, 1 when the player chose the pig.
            Row = 0;
            if(Game1.player.ChosePig)
            {
                Row = 1;
            }


            Size = new Vector3(16, 0, 6);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 27);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }


            this.CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 27, 30, 31, 37, 40 };
            if (!gettingoff)
            {
                MoveToPlayer();
            }
            else
            {
                State = 1;
                // Frame 8 lies outside the 0–7 run cycle and is the frame used whenever the mount
                // stands still.
                Frame = 8;
                Game1.Globals.HorsePosition = Position;
                Game1.Globals.HorseLevelName = Game1.LevelName;
            }
        }
        /// <summary>
        /// Tries four spots around the player in a fixed order (40 above, 40 below, 64 left, 64
        /// right) and keeps the first whose check rectangle is clear. Each rectangle is 4 × Size,
        /// centered on the spot. With the player at (300, 500), the first spans X 268–332 and Z
        /// 448–472, giving a target of (300, 460). If no spot is clear, Alive is set false and the
        /// mount is removed.
        /// </summary>
        public void MoveToPlayer()
        {
            State = 0;
            // Stays non-collidable for the whole approach; Update sets Collidable again on
            // arrival.
            Collidable = false;
            bool clear = false;

            Rectangle checkRect = new Rectangle((int)Game1.player.Position.X - (int)Size.X * 2, (int)Game1.player.Position.Z - 40 - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
            if (Game1.player.PositionClear(checkRect))
            {
                targetPosition = new Vector3(Game1.player.Position.X, 0, Game1.player.Position.Z - 40);
                clear = true;
            }
            if (clear == false)
            {
                checkRect = new Rectangle((int)Game1.player.Position.X - (int)Size.X * 2, (int)Game1.player.Position.Z + 40 - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
                if (Game1.player.PositionClear(checkRect))
                {
                    targetPosition = new Vector3(Game1.player.Position.X, 0, Game1.player.Position.Z + 40);
                    clear = true;
                }
            }
            if (clear == false)
            {
                checkRect = new Rectangle((int)Game1.player.Position.X - 64 - (int)Size.X * 2, (int)Game1.player.Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
                if (Game1.player.PositionClear(checkRect))
                {
                    targetPosition = new Vector3(Game1.player.Position.X - 64, 0, Game1.player.Position.Z );
                    clear = true;
                }
            }
            if (clear == false)
            {
                checkRect = new Rectangle((int)Game1.player.Position.X + 64 - (int)Size.X * 2, (int)Game1.player.Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
                if (Game1.player.PositionClear(checkRect))
                {
                    targetPosition = new Vector3(Game1.player.Position.X + 64, 0, Game1.player.Position.Z);
                    clear = true;
                }
            }
            
            if (clear == true)
            {
                // Seeds the tweened values from the current position, so the tween starts where
                // the mount is rather than at zero.
                posx = Position.X;
                posz = Position.Z;

                Game1.Camera.Shake(12, 0.95f);
                Game1.playSoundCue("blank114");
                // A second cue plays 0.9 s later, chosen by whether the player rides the pig.
                tweener.Timer(0.9f, 0).OnComplete(delegate
                {
                    if (Game1.player.ChosePig)
                        Game1.playSoundCue("blank194");
                    else
                        Game1.playSoundCue("blank195");
                });
                
                // posx and posz are tweened separately over 1 second with the same easing, so
                // both arrive together.
                tweener.Tween(this, new { posx = targetPosition.X }, 1, 0).Ease(Ease.SineOut);
                tweener.Tween(this, new { posz = targetPosition.Z }, 1, 0).Ease(Ease.SineOut);
                // Faces left only when the target lies to the left; otherwise uses the unflipped
                // sprite.
                Se = SpriteEffects.None;
                if (targetPosition.X < Position.X)
                    Se = SpriteEffects.FlipHorizontally;

            }
            else
            {
                Alive = false;
            }
        }
        /// <summary>
        /// Only one branch runs per frame, in priority order: forced dash, approach, idle, wander.
        /// Tweens advance by TimeDelta-scaled seconds, but the frame and behaviour timers below use
        /// raw milliseconds.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (forceRun > 0)
            {
                // The run cycle steps every 70 ms through frames 0–7, with footsteps on 2 and 6.
                // This is slightly faster than the 80 ms approach cycle.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                    if (Frame == 2 || Frame == 6)
                    {
                        Game1.playSoundCue("footstep", Position);
                    }
                }

                // Dash timeline: from 0 to 800 ms it moves 2 units per update in the player's
                // facing (Direction 4 gives +X, anything else −X). From 800 to 900 ms it moves
                // back 1 unit per update, facing the other way. Past 900 ms it stops and sets a
                // 100000 ms delay before the next wander.
                forceRun += gameTime.ElapsedGameTime.Milliseconds;
                if (forceRun < 800)
                {
                    if (Game1.player.Direction == 4)
                    {
                        Position.X += 2;
                        Se = SpriteEffects.None;
                    }
                    else
                    {
                        Position.X -= 2;
                        Se = SpriteEffects.FlipHorizontally;
                    }
                }
                else if (forceRun < 900)
                {
                    if (Game1.player.Direction == 4)
                    {
                        Position.X -=1;
                        Se = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        Position.X += 1;
                        Se = SpriteEffects.None;
                    }
                }
                else
                {
                    forceRun = 0;
                    idleTimer = 100000;
                }
            }
            else if (State == 0)
            {
                // Takes the tweened position from posx/posz. Because frame counters repeat, an
                // animation sequence of 8 steps at 80 ms can land on footstep frames 2 and 6.
                Position.X = posx;
                Position.Z = posz;

                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                    if (Frame == 2 || Frame == 6)
                    {
                        Game1.playSoundCue("footstep", Position);
                    }
                }

                // Adds one dust particle per update at X −20..+19 from the mount and Z +12..+15,
                // with size 1 or 2, because Random.Next excludes its upper bound.
                int partx = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                int party = Game1.RandomNumber.Next((int)Position.Z + 12, (int)Position.Z + 16);
                int psize = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_Dust(new Vector3(partx, 0, party), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0, Game1.RandomFloat(0, 100, 100f)), new Vector3(psize, 0, psize), Color.White, 1, 0));

                // The arrival test is strict, requiring less than 1 unit of difference on both
                // axes. On arrival the tweens are cancelled, the player regains control, and the
                // mount parks and becomes collidable. It also records this spot as the new wander
                // anchor and as the global horse location.
                if (Position.X > targetPosition.X-1 && Position.X< targetPosition.X+1 && Position.Z > targetPosition.Z - 1 && Position.Z < targetPosition.Z + 1)
                {
                    tweener.Cancel();
                    Game1.player.RemovePlayerControls = false;
                    State = 1;
                    Frame = 8;
                    Collidable = true;
                    startPosition = Position;
                    Game1.Globals.HorsePosition = Position;
                    Game1.Globals.HorseLevelName = Game1.LevelName;
                }
            }

            else if (idleState == 0)
            {
                // Idle: holds the standing frame and shows the mount button while the player
                // touches a box 8 units larger on each side than the body box and faces the mount.
                Frame = 8;
                // Example: at (100, 200) the box spans X 60–140 and Z 180–220, an 80 × 40 area.
                Rectangle interact = new Rectangle((int)Position.X - (int)Size.X*2-8, (int)Position.Z - (int)Size.Z*2-8, (int)Size.X * 4+16, (int)Size.Z * 4 + 16);
                if (interact.Intersects(Game1.player.GetRectangle()) && Game1.player.IsFacing(Position))
                {
                    Game1.player.ShowMountButton = true;
                }
                // The wander countdown runs only while the player is more than 100 units away.
                // When the player is closer it resets to 2500–3499 ms, so the mount stays put
                // until the player has been away at least that long.
                if (GetDistanceToPlayer() > 100)
                {
                    idleTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (idleTimer < 0)
                    {
                        // The next wander lasts 1500–2499 ms at speed 1.5 per update, heading
                        // along a random angle.
                        idleTimer = Game1.RandomNumber.Next(1500, 2500);
                        idleState = 1;

                        Vector2 mv = AngleToVector(Game1.RandomFloat(-314, 314, 100f)) * 1.5f;
                        Velocity = new Vector3(mv.X, 0, mv.Y);

                        //Stop him from running away
                        if (Vector2.Distance(PositionV2(), new Vector2(startPosition.X, startPosition.Z)) > 200)
                        {
                            // If the mount is already more than 200 units from startPosition, the
                            // random heading is replaced by one pointing back at the anchor.
                            float angle = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                            mv = AngleToVector(angle) * 1.5f;
                            Velocity = new Vector3(mv.X, 0, mv.Y);
                        }
                    }
                }
                else
                {
                    idleTimer = Game1.RandomNumber.Next(2500, 3500);
                }
            }
            else
            {
                // Wander: the timer counts down every update, but the stop test below runs only on
                // a 110 ms frame step, so stopping can lag by up to one step.
                idleTimer -= gameTime.ElapsedGameTime.Milliseconds;
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 110)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                    if (Frame == 2 || Frame == 6)
                    {
                        Game1.playSoundCue("footstep", Position);
                    }
                    // Stops when the wander time is up or the player comes within 80 units, then
                    // waits 2500–3499 ms standing.
                    if (idleTimer < 0 || GetDistanceToPlayer() < 80)
                    {
                        idleTimer = Game1.RandomNumber.Next(2500, 3500); 
                        idleState = 0;
                        Frame = 8;
                    }
                }


                // Facing follows the sign of Velocity.X; a zero X component keeps the previous
                // facing.
                if (Velocity.X > 0)
                {
                    Se = SpriteEffects.None;
                }
                if (Velocity.X < 0)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }



                // Moves and resolves one axis at a time. After each axis, terrain collision runs,
                // then every other Enemy_Collidable level object touching the mount gets
                // onCollision with that axis name. HitSomething is called once for each such
                // object.
                Position.X += Velocity.X;
                CollisionX();
                Rectangle posRect = GetRectangle();
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].Enemy_Collidable)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            Rectangle othRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();

                            if (othRect.Intersects(posRect))
                            {
                                Game1.CurrentLevel.LevelObjects[i].onCollision("x", this);
                                HitSomething();
                            }
                        }
                    }
                }


                // Same pass for Z, using the rectangle taken after the Z move.
                Position.Z += Velocity.Z;
                CollisionZ();
                posRect = GetRectangle();
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].Enemy_Collidable)
                        if (Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            Rectangle otherRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();

                            if (otherRect.Intersects(posRect))
                            {
                                Game1.CurrentLevel.LevelObjects[i].onCollision("z", this);
                                HitSomething();
                            }
                        }
                }
            }
        }
        /// <summary>
        /// The source cell is column Frame and row Row inside 32 × 32 cells; layer depth is
        /// Position.Z plus Zdepth.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z+Zdepth);
        }
    }
}
