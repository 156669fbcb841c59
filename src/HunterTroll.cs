/*
 * A troll that wanders around its spawn point, disappears in black smoke once the player or a
 * boomerang comes within 300 units, and, if HitTroll is called first, plays a scripted
 * conversation that ends by replacing it with an NPC_2. Update uses two counters: state gates the
 * proximity vanish and the idle timer, and animation picks idle (1), a random walk (2) or a third
 * cycle that sheds Giblet particles (3), all paced by the shared Timer scaled by Game1.TimeDelta.
 * The hit sequence runs in a fixed order: HitTroll, launchDialog after a 0.5 s tweener timer,
 * movePlayer as a dialog callback, launchDialog2 after 1 s, then theend. Player controls are
 * removed in HitTroll and restored only in theend. The tweener timers advance only because Update
 * ticks the tweener each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using BlossomTales2;

namespace BlossomTales2
{
    public class HunterTroll : LevelObject
    {
        /// <summary>
        /// Spawn point; a walk that starts more than 128 units from it heads back toward it instead
        /// of in a random direction.
        /// </summary>
        private Vector3 startPosition;
        private int state = 0; //0 -- Intro, 1-- Dialog, 2--Exited
        /// <summary>
        /// Shared counter: it counts completed walk cycles in animation 2 and the one frame rewind
        /// in animation 3, and is reset whenever the idle timer fires.
        /// </summary>
        private int secondTimer = 0;
        private int animation = 1;
        /// <summary>
        /// Direction code from HitTroll; movePlayer maps 1 and 3 to offsets along Z and 2 and 4 to
        /// offsets along X.
        /// </summary>
        private int hitDirection;
        public HunterTroll(Vector3 position)
        {
            Name = "HunterTroll";
            Position = position;
            startPosition = position;
            Size = new Vector3(10, 0, 8);
            Collidable = true;
            Enemy_Collidable = true;
            SaveToMap = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 24);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            
        }
        public override void Update(GameTime gameTime)
        {
            // The timers started in HitTroll and movePlayer fire only because the tweener is
            // ticked here.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (state == 0)
            {
                // The start value is above the 300 threshold, so with no boomerang in flight only
                // the player's distance decides.
                float df = 10000;
                foreach (Projectile projectile in Game1.Projectiles)
                {
                    if (projectile is Boomerang)
                    {
                        // Ground-plane distance from X and Z, ignoring height Y.
                        float dis = Vector2.Distance(new Vector2(projectile.Position.X, projectile.Position.Z), PositionV2());
                        if (dis < df)
                            df = dis;
                    }
                }

                //Kill me
                if (GetDistanceToPlayer() < 300 || df < 300)
                {
                    Game1.Particles.Add(new BlackSmokeA(Position, 4, false));
                    Alive = false;
                }
            }

            if (animation == 1)
            {
                Row = 1;
                // In state 1 the idle timer is frozen, so the troll holds the idle pose during the
                // conversation.
                if (state != 1)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 1000)
                    {
                        Timer = 0;
                        secondTimer = 0;
                        Frame = 0;
                        // Within 70 units of the player it stays idle and checks again after
                        // another second.
                        if (GetDistanceToPlayer() >= 70)
                        {
                            // Next(10) returns 0 to 9, so values 5 to 9 give a 50% chance of
                            // walking rather than the effect cycle.
                            if (Game1.RandomNumber.Next(10) > 4)
                            {
                                animation = 2; //Attack
                                Row = 0;
                                // The speed is 1.5 units per update in a direction from
                                // Game1.RandomFloat, and it is not scaled by TimeDelta.
                                Vector2 vol = AngleToVector(Game1.RandomFloat(-314, 314, 100)) * 1.5f;
                                Velocity = new Vector3(vol.X, 0, vol.Y);
                                if (Vector2.Distance(PositionV2(), new Vector2(startPosition.X, startPosition.Z)) > 128)
                                {
                                    float ab = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                                    vol = AngleToVector(ab) * 1.5f;
                                    Velocity = new Vector3(vol.X, 0, vol.Y);
                                }
                            }
                            else
                            {
                                animation = 3;
                                Row = 1;
                            }
                        }
                    }
                }
            }
            else if (animation == 2)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Each step needs more than 80 ms over frames 0 to 7. The walk stops after two
                // full cycles, when secondTimer reaches 2, which is 16 steps.
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                        secondTimer++;
                        if (secondTimer > 1)
                        {
                            animation = 1;
                            Row = 1;
                            Velocity = Vector3.Zero;
                        }
                    }
                }
                // Each axis moves and resolves its collision separately, so being blocked on one
                // axis still lets the troll slide along the other.
                Position.X += Velocity.X;
                CollisionX();
                Position.Z += Velocity.Z;
                CollisionZ();
                GetDistanceToPlayer();
                // A zero X velocity keeps the previous facing.
                if (Velocity.X > 0)
                    Se = SpriteEffects.None;
                else if (Velocity.X < 0)
                    Se = SpriteEffects.FlipHorizontally;
            }
            else if (animation == 3)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    // Tracing from Frame 0 with secondTimer 0 gives frames 1, 2, 3, 4, then 5
                    // rewinds to 1 once, then 2 through 6, and 7 ends the cycle: 11 steps.
                    if (Frame == 5 && secondTimer < 1)
                    {
                        Frame = 1;
                        secondTimer++;
                    }
                    if (Frame > 6)
                    {
                        Frame = 0;
                        animation = 1;
                        Row = 1;
                    }
                }
                // A Giblet spawns on every update, not every frame step, within 24 units in X and
                // 12 in Z of the troll. The upper bound of Next is exclusive.
                int qq = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X + 24);
                int ww = Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12);
                Game1.Particles.Add(new Giblet(new Vector3(qq, 0, ww), GetRandomVelocity(1,5,1,4), 56 + Game1.RandomNumber.Next(4), true, true, 1f));

            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source cell is column Frame and row Row inside the sheet region at
            // TextureOffset, and the layer depth grows with Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            // Second pass: a fixed cell (column 7, row 1) drawn at 30% opacity with a constant
            // depth of 4 + Zdepth rather than one based on Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + 1 * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, Scale, Se, 4 + Zdepth);
        }
        public void HitTroll(int hitDir)
        {
            // Only the first hit counts; calls in states 1 and 2 do nothing.
            if (state == 0)
            {
                state = 1;
                // Forcing animation 1 together with state 1 stops any walk or effect cycle and
                // freezes the idle timer.
                animation = 1;
                Frame = 0;
                Row = 1;
                bounce(4.2f, 0.15f, 1);
                hitDirection = hitDir;
                Se = SpriteEffects.None;
                // The troll turns toward the player and is flipped when the player is to its left.
                if (Game1.player.Position.X < this.Position.X)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }

                Game1.player.RemovePlayerControls = true;
                this.tweener.Timer(0.5f, 0f).OnComplete(launchDialog);
            }
        }
        public void launchDialog()
        {
            Game1.Dialoger.AddLine("Troll: OOOWWWWWWWWCCHHH!!", "");
            // movePlayer is attached to the second line as its callback, so the dialog system
            // continues the sequence.
            Game1.Dialoger.AddLine("Troll: Why did you do that?!", movePlayer);
        }
        public void movePlayer()
        {
            // Places the player 92 units along Z or 100 along X from the troll, depending on
            // hitDirection. Any other value leaves the player in place, but the timer below still
            // continues the sequence.
            if (hitDirection == 1)
            {
                Game1.player.MoveToPosition(this.Position + new Vector3(0, 0, 92), hitDirection);
            }
            else if (hitDirection == 3)
            {
                Game1.player.MoveToPosition(this.Position + new Vector3(0, 0, -92), hitDirection);
            }
            else if (hitDirection == 2)
            {
                Game1.player.MoveToPosition(this.Position + new Vector3(-100, 0, 0), hitDirection);
            }
            else if (hitDirection == 4)
            {
                Game1.player.MoveToPosition(this.Position + new Vector3(100, 0, 0), hitDirection);
            }
            // The rest of the conversation starts one second later.
            this.tweener.Timer(1f, 0f).OnComplete(launchDialog2);
        }
        public void launchDialog2()
        {
            Game1.Dialoger.AddLine("Lily: Oh my gosh, I am so sorry. Someone told me you were attacking people.", "");
            Game1.Dialoger.AddLine("Troll: I've never attacked anyone. I'm just out here minding my business looking for something to eat.", "");
            Game1.Dialoger.AddLine("Lily: A guy told me you threw a rock at him.", "");
            Game1.Dialoger.AddLine("Troll: The guy with the nice hat? I thought maybe he wanted to be friends.", "");
            Game1.Dialoger.AddLine("Troll: I was offering him my rock. It's a good rock. He didn't even look at it.", "");
            Game1.Dialoger.AddLine("Lily: I think there has been a big misunderstanding. I will talk to him and explain the situation.", "");
            Game1.Dialoger.AddLine("Troll: That would be great. Ask him if he wants to be friends.", "");
            // theend is the callback of the last line and closes the sequence.
            Game1.Dialoger.AddLine("Troll: Also, tell him I like his hat.", this.theend); //End
        }
        public void theend()
        {
            // State 2 and Alive false take the troll out of play, and
            // Game1.Globals.trollHunterState records the outcome beyond this object.
            state = 2;
            Game1.Globals.trollHunterState = 2;
            Game1.player.RemovePlayerControls = false;
            Alive = false;

            // An NPC_2 takes its place at the same position, set up with fixed ID and line-pointer
            // values.
            NPC_2 alsoLily = new NPC_2(this.Position);
            alsoLily.IDNumber = 73;
            alsoLily.linePointer = 177;
            Game1.CurrentLevel.LevelObjects.Add(alsoLily);
        }
    }
}
