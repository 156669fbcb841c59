/*
 * Runs a tournament jousting opponent as a small state machine keyed first on Size.Y: 1 walks it
 * to a fixed arena point, 0 leaves it standing there, and any other value (StartFight sets 16)
 * runs the fight. In the fight it lowers its helmet, idles, winds up in place and then charges the
 * player for up to 1.5 seconds, repeating this cycle. Touching the player while not knocked down
 * hurts the player, and if the player's DamageTimer is still below 1 afterwards the jouster is
 * knocked down for a dazed spell. Only while dazed does DamageMe let damage through, capped and
 * with health refilled until the third knockdown. Draw picks 40x32 sprite cells from Row and Frame
 * and adds a faint ground shadow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    //Jousting guy for the knight (rider) tournament
    public class Tourn_JoustGuy : Enemy
    {
        /// <summary>
        /// Sub-state of the fight once the helmet is down; Idle, PreRun and Walk drive the charge
        /// cycle.
        /// </summary>
        enum Animations { Idle, WalkMaskUp, PreRun, Walk, MaskDown }
        Animations animation = Animations.Idle;

        /// <summary>
        /// False until the row-0 helmet animation has played to its end; a knockdown clears it
        /// again, so the helmet sequence replays after the daze.
        /// </summary>
        bool helmetDown;
        /// <summary>
        /// Toggled on each update in PreRun and Walk, so a dust particle spawns only on every other
        /// update.
        /// </summary>
        bool dodust;

        /// <summary>
        /// Counts knockdowns; DamageMe refills health while this is below 3, so the fight cannot
        /// end before the third knockdown.
        /// </summary>
        int knockedDown;

        public Tourn_JoustGuy(Vector3 position)
        {
            Name = "Tourn_JoustGuy";
            // Position.Y is forced to 20 after the copy, so StartPosition keeps the caller's
            // original Y.
            Position = position; Position.Y = 20;
            StartPosition = position;
            // Size.Y doubles as the mode flag read by Update: 1 means walk to the arena point, 0
            // means stand there, anything else means fight.
            Size = new Vector3(14, 1, 6);
            Health = 10;
            CollWithEnemies = true;
            puffOffset = 16;
            DamageOffset = 16;
            // Flipped means facing toward smaller X, matching the facing rule in Update.
            Se = SpriteEffects.FlipHorizontally;
            // With the texture atlas in use, only an offset into the shared sheet is looked up by
            // file name; otherwise a separate texture is loaded by name.
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        /// <summary>
        /// Puts Update into fight mode by giving Size.Y a value other than 0 or 1, and restarts the
        /// helmet animation from frame 2 of row 0.
        /// </summary>
        public void StartFight()
        {
            Size.Y = 16; helmetDown = false;
            Row = 0; Frame = 2; Timer = 0;
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens advance by game-time seconds scaled by Game1.TimeDelta, the same scaling
            // every timer here uses.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Size.Y == 0) { Row = 1; Frame = 0; }
            else if (Size.Y == 1)
            {
                Row = 1;
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Each 100 ms of scaled time advances one of the eight walk frames; footsteps land
                // on frames 2 and 6.
                if (Timer > 100) { Timer = 0; Frame++;
                if (Frame == 2 || Frame == 6) Game1.playSoundCue("footstep"); 
                    if (Frame > 7) Frame = 0; }

                // Steps 3 units per update toward the fixed point (880, 512) in the X/Z plane, not
                // scaled by TimeDelta; within 8 units it switches to the standing mode.
                Vector2 point = new Vector2(880, 512);
                float angle = VectorToAngle(new Vector2(point.X - Position.X, point.Y - Position.Z));
                Vector2 addVelo = AngleToVector(angle) * 3;
                Position.X += addVelo.X;
                Position.Z += addVelo.Y;
                if (DistanceTo(new Vector3(point.X, 0, point.Y)) < 8)
                { Size.Y = 0; Frame = 0; Row = 1; }
            }
            else
            {
                #region this update

                // While dazed (DazedTimer 1 or more) the state machine is skipped and only the
                // fall animation below plays; movement and collision still apply.
                if (DazedTimer < 1)
                {
                    // Helmet sequence: frames 2 to 8 on row 0 at 100 ms each, with a ding at frame
                    // 2 and a slash at 5; passing frame 8 lowers the helmet and enters Idle.
                    if (!helmetDown)
                    {
                        Row = 0;
                        if (Frame < 2) Frame = 2;
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0; 
                            if (Frame == 2) Game1.playSoundCue("ding_4");
                            if (Frame == 5) Game1.playSoundCue("slash_11");
                            Frame++;
                            if (Frame > 8)
                            {
                                Frame = 0; helmetDown = true;
                                animation = Animations.Idle; Row = 0;
                            }
                        }
                    }
                    else
                    {
                        if (animation == Animations.Idle)
                        {
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            // Idle loops frames 0 and 1 at 250 ms, and SecondTimer counts finished
                            // loops. Starting from 0 the wind-up begins after two loops (1, then 2
                            // > 1); paths that reset it to -1 get three loops.
                            if (Timer > 250)
                            {
                                Timer = 0; Frame++;
                                if (Frame > 1)
                                {
                                    Frame = 0;
                                    SecondTimer++;
                                    if (SecondTimer > 1)
                                    {
                                        SecondTimer = 0; Frame = 0; Timer = 0;
                                        Row = 2; animation = Animations.PreRun;
                                        // Faces the player before winding up; once it moves,
                                        // facing comes from the sign of Velocity.X instead.
                                        if (Game1.player.Position.X < Position.X) Se = SpriteEffects.FlipHorizontally;
                                        else Se = SpriteEffects.None;
                                    }
                                }
                            }
                        }
                        else if (animation == Animations.PreRun)
                        {
                            // PreRun plays the 8-frame row-2 wind-up at about 40 ms per frame,
                            // with a landing sound on frames 1, 4 and 7. After two full passes
                            // (roughly 2 x 8 x 40 = 640 ms) it switches to Walk with SecondTimer
                            // at 0.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 40)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame == 1 || Frame == 4 || Frame == 7) Game1.playSoundCue("land");
                                if (Frame > 7)
                                {
                                    Frame = 0; SecondTimer++;
                                    if (SecondTimer > 1)
                                    {
                                        SecondTimer = 0; Frame = 0; Timer = 0;
                                        Row = 2; animation = Animations.Walk;
                                    }
                                }
                            }
                            if (dodust)
                            {
                                dodust = false;
                                // The first posX is overwritten by the facing-based pick below, so
                                // dust lands 12 to 24 units on the side opposite the facing, and
                                // from 4 units behind to 12 ahead in Z.
                                int posX = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                                int posZ = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 12);
                                int half = 2;
                                if (Se == SpriteEffects.None) posX = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X - 12);
                                else posX = Game1.RandomNumber.Next((int)Position.X + 12, (int)Position.X + 24);

                                // Each puff gets a random X/Z drift from RandomFloat(-100, 100,
                                // 100) and a size of 2 by 2.
                                Game1.Particles.Add(new P_Dust(new Vector3(posX, 0, posZ), 
                                    new Vector3(Game1.RandomFloat(-100, 100, 100), 0, 
                                        Game1.RandomFloat(-100, 100, 100)), 
                                    new Vector3(half, 0, half), Color.White, 0, 0));
                            }
                            else dodust = true;
                        }

                        else if (animation == Animations.Walk)
                        {
                            // Charge: while more than 32 units from the player, Velocity is
                            // re-aimed at the player on each update at speed 5, so the charge
                            // homes in.
                            if (GetDistanceToPlayer() > 32)
                            {
                                Velocity = GetVelocityToPlayer(5);
                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;
                                    Frame++;
                                    if (Frame == 1 || Frame == 3 || Frame == 5 || Frame == 7) Game1.playSoundCue("slash_11");
                                    if (Frame > 7) Frame = 0;
                                }
                                // In Walk, SecondTimer holds scaled milliseconds rather than a
                                // loop count; after 1500 ms the charge gives up and returns to
                                // Idle.
                                SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (SecondTimer > 1500) { SecondTimer = 0; Timer = 0; Frame = 0; Row = 0; animation = Animations.Idle; }
                                if (dodust)
                                {
                                    dodust = false;
                                    int posX = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                                    int posZ = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 12);
                                    int half = 2;
                                    if (Se == SpriteEffects.None) posX = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X - 12);
                                    else posX = Game1.RandomNumber.Next((int)Position.X + 12, (int)Position.X + 24);

                                    Game1.Particles.Add(new P_Dust(new Vector3(posX, 0, posZ),
                                        new Vector3(Game1.RandomFloat(-100, 100, 100), 0,
                                            Game1.RandomFloat(-100, 100, 100)),
                                        new Vector3(half, 0, half), Color.White, 0, 0));
                                }
                                else dodust = true;

                            }
                            else { animation = Animations.Idle; Frame = 0; Row = 0; Timer = 0; SecondTimer = -1; }
                        }
                        // Facing follows the horizontal velocity; zero velocity keeps the last
                        // facing.
                        if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
                        else if (Velocity.X > 0) Se = SpriteEffects.None;

                    }
                }
                else
                {
                    // Dazed fall: advances to frame 2 in 100 ms steps and holds there until the
                    // daze ends.
                    if (Frame < 2)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100) { Timer = 0; Frame++; }
                    }
                }

                // X and Z are moved and collided one axis at a time, so each collision pass only
                // corrects its own axis. While GrapplePause is nonzero, neither velocity moves the
                // body, but the collision calls still run.
                VelocityToZero(.4f); DamageVelocityToZero(.2f);
                if (GrapplePause == 0) { Position.X += Velocity.X * Game1.TimeDelta; Position.X += DamageVelocity.X * Game1.TimeDelta; }
                CollisionX();
                if (GrapplePause == 0) { Position.Z += Velocity.Z * Game1.TimeDelta; Position.Z += DamageVelocity.Z * Game1.TimeDelta; }
                CollisionZ();
                #endregion
            }
            // BaseUpdate runs in every mode, including the walk-in and standing modes.
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Die()
        {
            // The Alive guard stops repeated Die calls from replaying the sound and puff.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Particle smoke = new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, puffScale, false);
                Game1.Particles.Add(smoke);
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Knocked down (Row 3) with DamageHeight above 0 uses cells shifted right by 120
            // pixels, three 40-pixel frames further along row 3.
            if (DamageHeight > 0 && Row == 3)
            {
                // Screen Y is Z minus height, so Position.Y lifts the sprite; layer depth follows
                // Z.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 40 + 120, TextureOffset.Y + Row * 32, 40, 32),
                    Color.White, 0f, new Vector2(20, 21), Scale, Se, Position.Z + Zdepth);
            }
            else
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 40, TextureOffset.Y + Row * 32, 40, 32),
                    Color.White, 0f, new Vector2(20, 21), Scale, Se, Position.Z + Zdepth);

            // Shadow cell from column 320, row 32, drawn at ground level (height ignored) at 30%
            // opacity.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 320, TextureOffset.Y + 32, 40, 32),
                Color.White * 0.3f, 0f, new Vector2(20, 21), Scale, Se, 4 + Zdepth);
        }

        /// <summary>
        /// Hits count only while dazed; otherwise they are ignored entirely. Damage is capped at 2
        /// and knockback force is fixed at 4. For example, with knockedDown at 1, if the base call
        /// leaves Health at 1, it is raised back to 3.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (DazedTimer > 0)
            {
                if (damage > 2) damage = 2;
                Velocity = Vector3.Zero;
                base.DamageMe(otherPosition, damage, 4);
                if (Health < 2 && knockedDown < 3) Health = 3;
            }
        }

        /// <summary>
        /// Pushes the player out along the colliding axis to a gap of twice both sizes on that
        /// axis, and zeroes the player's velocity on that axis. For example, on "z" with Size.Z 6,
        /// the player ends 12 plus twice its own Size.Z away. Unless knocked down, it also hurts
        /// the player and drops back to Idle with SecondTimer -1.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (xz == "z")
            {
                if (Game1.player.Position.Z > Position.Z) Game1.player.Position.Z = Position.Z + Size.Z * 2 + Game1.player.Size.Z * 2;
                else Game1.player.Position.Z = Position.Z - Size.Z * 2 - Game1.player.Size.Z * 2;
                Game1.player.Velocity.Z = 0;
            }
            else if (xz == "x")
            {
                if (Game1.player.Position.X > Position.X) Game1.player.Position.X = Position.X + Size.X * 2 + Game1.player.Size.X * 2;
                else Game1.player.Position.X = Position.X - Size.X * 2 - Game1.player.Size.X * 2;
                Game1.player.Velocity.X = 0;
            }
            if (Row != 3)
            {
                Game1.player.DamageMe(Position, 1, 8, false);
                animation = Animations.Idle; Frame = 0; Row = 0; Timer = 0; SecondTimer = -1;
            }
        }

        /// <summary>
        /// Contact while not knocked down hurts the player, resets to Idle and shakes the camera.
        /// If the player's DamageTimer is still below 1 after that call, the jouster itself is
        /// knocked down: a 3000 ms daze, Row 3, and the helmet raised again so its sequence
        /// replays.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (Row != 3)
            {
                animation = Animations.Idle; Frame = 0; Row = 0; Timer = 0; SecondTimer = 0;
                Game1.player.DamageMe(Position, 1, 8, false);
                Game1.Particles.Add(new Shockwave(Game1.player.Position, 0, 6));
                Game1.Camera.Shake(8.0f, 0.98f);
                if (Game1.player.DamageTimer < 1)
                {
                    // Knock over
                    knockedDown++;
                    DazedTimer = 3000;
                    Game1.Particles.Add(new Shockwave(Position, 0, 6));
                    Game1.playSoundCue("blank102");
                    Game1.playSoundCue("blank019");
                    Game1.playSoundCue("blank122");
                    Row = 3; helmetDown = false;
                    // DazedTimer is already set here, so the DamageMe override passes this
                    // zero-damage call to the base with force 4, pushing it back from the player.
                    DamageMe(Game1.player.Position, 0, 4);
                }
            }
        }
    }
}
