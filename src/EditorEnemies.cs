/*
 * Defines three enemies that drive their own animation and movement each Update from shared Enemy
 * timers (Timer, SecondTimer, AttackTimer). FrogBurp alternates between hopping and spitting
 * three-bubble volleys at the player. SlimeBarrel stays put and, while the player is within range,
 * launches bursts of three TerraJumpers toward them. TerraJumper is a small hopper that leaps at
 * the player and splashes on landing. Each Update ends by handing off to PositionPlusVelocities
 * and BaseUpdate, and each Draw picks a sprite-sheet cell from Frame and Row offset by
 * TextureOffset.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace BlossomTales2
{
    /// <summary>
    /// Idle uses row 2, Burping row 1 and Jumping row 0. SecondTimer doubles as the idle countdown
    /// and, while burping, as the volley counter.
    /// </summary>
    public class FrogBurp : Enemy
    {
        enum Animations { Idle, Burping, Jumping }
        /// <summary>
        /// Holds the aim angle captured at the first volley, so all three volleys of one burp fan
        /// around the same direction.
        /// </summary>
        private Animations animation;
        private float rotation;
        /// <summary>
        /// Alternates decisions so the frog never burps twice in a row; a jump always follows a
        /// burp.
        /// </summary>
        private bool attackLast;

        public FrogBurp(Vector3 position)
        {
            Name = "FrogBurp";
            Health = 5;
            Position = position;
            StartPosition = position;
            Size = new Vector3(18, 17, 8);
            FrameSize = new Point(32, 26);
            Center = new Vector2(16, 21);
            DamageOffset = 3 * FrameSize.Y;
            puffOffset = 16;
            Row = 2;
            // The first idle wait is 500 to 1799 ms before the frog decides what to do.
            SecondTimer = Game1.RandomNumber.Next(500, 1800);
            if (Game1.player.Position.X < Position.X) { Se = SpriteEffects.FlipHorizontally; }
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Behaviour resumes once DamageTimer drops below 100, even before the hit reaction
            // fully ends.
            if (DamageTimer < 100)
            {
                if (AttackTimer > 0)
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (animation == Animations.Idle)
                {
                    VelocityToZero(0.3f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 3)
                        {
                            Frame = 0;
                            // After the four-frame idle bob, a negative Timer pauses it for 0.5 to
                            // 2 s.
                            Timer = Game1.RandomNumber.Next(-2000, -500);
                        }
                    }
                    if (Frame == 2)
                        Game1.playSoundCue("hop_7", Position);
                    // The decision countdown stops while dialogue lines are queued, so the frog
                    // waits during conversations.
                    if(Game1.Dialoger.DLines.Count == 0)
                        SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        // Out of range, or right after a burp, it jumps instead. Jumping clears
                        // attackLast, so the next in-range decision burps again.
                        if (GetDistanceToPlayer() < 300 && !attackLast)
                        {
                            attackLast = true;
                            Timer = 0;
                            Frame = 0;
                            Row = 1;
                            animation = Animations.Burping;
                            SecondTimer = 0;
                            Se = SpriteEffects.None;
                            if (Game1.player.Position.X < Position.X) { Se = SpriteEffects.FlipHorizontally; }
                        }
                        else
                        {
                            attackLast = false;
                            animation = Animations.Jumping;
                            Row = 0;
                            Frame = 0;
                            Timer = 0;
                        }
                    }
                }
                else if (animation == Animations.Burping)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 4)
                        {
                            // The aim is captured only when SecondTimer is 0, at the first volley.
                            if (SecondTimer == 0)
                            {
                                rotation = GetRotationToPlayer();
                            }
                            Game1.playSoundCue("blank150", Position);
                            // Volleys 0, 1 and 2 aim at offsets +0.5, 0 and -0.5 radians when
                            // flipped, and -0.5, 0 and +0.5 otherwise. Each bubble starts 16 units
                            // to the mouth side and moves at speed 2 in the X/Z plane.
                            if (Se == SpriteEffects.FlipHorizontally)
                            {
                                SlimeBubble b = new SlimeBubble(Position + new Vector3(-16, 0, -4));
                                Vector2 vel = AngleToVector(rotation + 0.5f - (0.5f * SecondTimer)) * 2f;
                                b.Velocity = new Vector3(vel.X, 0, vel.Y);
                                b.BounceUp();
                                b.SaveToMap = false;
                                // Bubbles go into the level's object list rather than the particle
                                // list, and are flagged with SaveToMap false.
                                Game1.CurrentLevel.LevelObjects.Add(b);
                                Game1.makeParticleExplosion(
                                    Position + new Vector3(-16, 20, -4), 
                                    new Color(1, 165, 0), 10, 5, 0.25f);
                            }
                            else
                            {
                                SlimeBubble b = new SlimeBubble(Position + new Vector3(16, 0, -4));
                                Vector2 vel = AngleToVector(rotation - 0.5f + (0.5f * SecondTimer)) * 2f;
                                b.Velocity = new Vector3(vel.X, 0, vel.Y);
                                b.BounceUp();
                                b.SaveToMap = false;
                                Game1.CurrentLevel.LevelObjects.Add(b);
                                Game1.makeParticleExplosion(
                                    Position + new Vector3(16, 20, -4),
                                    new Color(1, 165, 0), 10, 5, 0.25f); 
                            }
                        }

                        // Each burp cycle is six 80 ms frames. After the third cycle the frog
                        // returns to idle with a 0.5 to 1 s pause and a 2 to 3 s countdown.
                        if (Frame > 5)
                        {
                            Frame = 0;
                            SecondTimer++;
                            if (SecondTimer > 2)
                            {
                                Timer = Game1.RandomNumber.Next(-1000, -500);
                                Frame = 0;
                                Row = 2;
                                SecondTimer = Game1.RandomNumber.Next(2000, 3000);
                                animation = Animations.Idle;
                            }
                        }
                    }
                }
                else if(animation == Animations.Jumping)
                {
                    VelocityToZero(0.15f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1)
                        {
                            // The launch happens on frame 1: horizontal speed from
                            // GetNewVelocity(9) and an upward speed of 6.
                            Velocity = GetNewVelocity(9);
                            Velocity.Y = 6;
                            Game1.playSoundCue("hop_6", Position);
                        }
                        // While still above 2 units, it holds frame 3. Timer 20 means the next
                        // check comes about 60 ms later instead of 80 ms.
                        if (Frame > 3 && Position.Y > 2)
                        {
                            Frame = 3;
                            Timer = 20;
                        }
                        // The landing frame ends the jump, snaps the frog to the ground and
                        // restarts the idle countdown.
                        if (Frame > 5)
                        {
                            Frame = 0;
                            Row = 2;
                            SecondTimer = Game1.RandomNumber.Next(2000, 3000);
                            animation = Animations.Idle;
                            Game1.playSoundCue("land", Position);
                            Position.Y = 0;
                        }
                    }

                }
            }
            // Gravity subtracts 0.3 per update down to -12. A launch at 6 peaks after 20 updates
            // at 0.3 × (0 + 1 + … + 19) = 57 units.
            if (Velocity.Y > -12f)
                Velocity.Y -= 0.3f;

            Position.Y += Velocity.Y;
            // Touching the ground cancels vertical speed so it does not sink or bounce.
            if (Position.Y < 0)
            {
                Position.Y = 0;
                Velocity.Y = 0;
            }
            
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;

            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        /// <summary>
        /// Second pass: a 30% black shadow from cell column 4, row 2, drawn at ground level every
        /// frame.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X,
                    TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                 new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y + 2 * FrameSize.Y, FrameSize.X, FrameSize.Y),
                 Color.Black * 0.3f, 0, new Vector2(16, 20), Scale, Se, 6f + Zdepth);
        }
        /// <summary>
        /// After touching the player it drops back to idle and waits 1 to 1.5 s before its next
        /// decision.
        /// </summary>
        public override void CollisionPlayer()
        {
            Frame = 0;
            Row = 2;
            Timer = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            base.CollisionPlayer();
        }

        /// <summary>
        /// Positive damage cancels any burp or jump and shortens the next decision to 200 to 500
        /// ms. The vertical damping after the base call applies to every hit.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 0)
            {
                Frame = 0;
                Row = 2;
                AttackTimer = 0;
                animation = Animations.Idle;
                SecondTimer = Game1.RandomNumber.Next(200, 500);
            }
            base.DamageMe(otherPosition, damage, force);
            Velocity.Y *= 0.7f;
        }

        /// <summary>
        /// Hitting something caps the remaining idle wait at 2000 ms.
        /// </summary>
        public override void HitSomething()
        {
            if (SecondTimer > 2000)
                SecondTimer = 2000;
        }

        /// <summary>
        /// The Alive check keeps the smoke, sound and item drop to a single occurrence.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new BlackSmokeA(new Vector3((int)Position.X,
                    (int)Position.Y + puffOffset, (int)Position.Z), 4f, false));
                Game1.dropItem(Position, 1, 25);
            }
        }
    }


    /// <summary>
    /// Stationary spawner. Its position never changes in Update, and it fires bursts of three
    /// TerraJumpers while the player is within 600 units.
    /// </summary>
    public class SlimeBarrel : Enemy
    {
        /// <summary>
        /// Counts the jumpers launched in the current burst.
        /// </summary>
        private int attackint;

        public SlimeBarrel(Vector3 position)
        {
            Name = "SlimeBarrel";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 8, 8);
            Health = 6;
            DamageOffset = 42;
            puffOffset = 0;
            FrameSize = new Point(18, 21);
            Center = new Vector2(9, 14);
            // The first burst can begin 1 to 3 s after the player comes into range.
            AttackTimer = Game1.RandomNumber.Next(1000, 3000);
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (DamageTimer < 1)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    // Six frames per row, toggling between rows 0 and 1, form a 12-frame, 1.2 s
                    // loop.
                    if (Frame == 6)
                    {
                        Frame = 0;
                        if (Row == 0) { Row = 1; }
                        else { Row = 0; }
                    }
                }
                // The countdown only runs while the player is within 600 units, so an unseen
                // barrel keeps its remaining delay.
                if (GetDistanceToPlayer() < 600)
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (AttackTimer < 0)
                {
                    // Each expiry with attackint below 3 spawns one jumper and re-arms for 400 to
                    // 599 ms. The fourth expiry resets the count and waits 4 to 6 s, giving bursts
                    // of three.
                    if (attackint < 3)
                    {
                        attackint++;
                        AttackTimer = Game1.RandomNumber.Next(400, 600);

                        // The jumper starts 32 units up. Its position is pushed three velocity
                        // steps along its path so it appears already leaving the barrel.
                        TerraJumper j = new TerraJumper(Position + new Vector3(0, 32, 0));
                        j.AttackTimer = Game1.RandomNumber.Next(1000, 1100);
                        j.Velocity = GetVelocityToPlayer(Game1.RandomFloat(40, 60, 10), 0, 0);
                        j.Velocity.Y = 3;
                        j.Position += j.Velocity * 3f;
                        // Spawned jumpers are added to the enemy list with SaveToMap false.
                        j.SaveToMap = false;
                        Game1.CurrentLevel.Enemies.Add(j);
                    }
                    else
                    {
                        attackint = 0;
                        AttackTimer = Game1.RandomNumber.Next(4000, 6000);
                    }
                }
            }
            // Knockback is discarded every update, so hits never push the barrel.
            DamageVelocity = Vector3.Zero;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X,
                    TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
        }

        /// <summary>
        /// Glow from a 95×96 region 84 pixels down the sheet, at 40% alpha, with the origin near
        /// its middle.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X, TextureOffset.Y + 84, 95, 96),
                Color.White * 0.4f, 0, new Vector2(47, 54), Scale, Se, 1f);
        }

        /// <summary>
        /// The Alive check limits the puff, light orb and slime puddle to one set; the puff sits 20
        /// units toward +Z.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new GooPuff( new Vector3((int)Position.X,
                    (int)Position.Y + puffOffset, (int)Position.Z+20)));
                Game1.makeLightOrb(new Vector3((int)Position.X,
                    (int)Position.Y + puffOffset, (int)Position.Z), 4, 0.25f,0,2);
                Game1.Particles.Add(new TerraOzzPuddle(Position,0,2));
            }
        }
    }

    public class TerraJumper : Enemy
    {
        /// <summary>
        /// The first 150 ms after spawning ignore all damage, so jumpers fresh out of a barrel
        /// cannot be killed instantly.
        /// </summary>
        private int invincibleTimer = 150;
        public TerraJumper(Vector3 position)
        {
            Name = "TerraJumper";
            Position = position;
            StartPosition = position;
            Size = new Vector3(10, 8, 4);
            Health = 1;
            DamageOffset = 27;
            puffOffset = -32;
            int[] collInts = { 1, 17, 21, 22, 25, 26, 27, 30, 31, 37, 40, 43, 44 };
            CollisionInts = collInts;
            AttackTimer = Game1.RandomNumber.Next(400, 800);
            CollWithEnemies = false;
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        /// <summary>
        /// The vector runs from the player to the jumper, so the knockback of speed 3 points away
        /// from the player. AttackTimer 1200 delays the next hop.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            float rotation = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X,
                Position.Z - Game1.player.Position.Z));
            Vector2 vel = AngleToVector(rotation) * 3f;
            DamageVelocity = new Vector3(vel.X, 0, vel.Y);
            AttackTimer = 1200;
            Velocity = Vector3.Zero;
            base.PlayerCollision(xz, damage);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (invincibleTimer < 1)
            {
                base.DamageMe(otherPosition, damage, force);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta); 
            if (invincibleTimer > 0)
                invincibleTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // When GrapplePause equals 2, the whole update, including BaseUpdate, is skipped and
            // the jumper stays frozen.
            if (GrapplePause != 2)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1)
                        Frame = 0;
                }
                // New hops are scheduled only while not dazed. Each hop aims at the player with
                // random horizontal and vertical magnitudes from Game1.RandomFloat.
                if (DazedTimer < 1)
                {
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (AttackTimer < 1)
                    {
                        AttackTimer = Game1.RandomNumber.Next(700, 1200);
                        float rotation = GetRotationToPlayer();
                        Vector2 vel = AngleToVector(rotation) * Game1.RandomFloat(60, 80, 10);
                        Velocity = new Vector3(vel.X, Game1.RandomFloat(500, 800, 100), vel.Y);
                        Game1.playSoundCue("blank030");
                    }
                }

                // Friction runs before the horizontal move, so each hop decays from its launch
                // speed.
                VelocityToZero(0.25f);
                PositionPlusVelocities(0.4f);

                // Gravity subtracts 0.5 per update, down to -5.
                if (Velocity.Y > -5f)
                    Velocity.Y -= 0.5f;
                
                Position.Y += Velocity.Y;
                if (Position.Y < 0)
                {
                    // Only landings faster than 2 units per update splash giblets and play the
                    // sound.
                    if (Velocity.Y < -2)
                    {
                        for (int i = 0; i < Game1.RandomNumber.Next(1, 4); i++)
                        {
                            Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(1, 6, 1, 4), 
                                Game1.RandomNumber.Next(91, 93)));
                        }
                        Game1.playSoundCue("blank047");
                    }
                    Position.Y = 0;
                    // Zeroing all velocity on touchdown stops any slide; the jumper stays still
                    // until AttackTimer launches it again.
                    Velocity = Vector3.Zero;
                }
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
            }
        }

        /// <summary>
        /// Cells are 9×9 pixels. The second draw reuses the same cell in 30% black at ground level
        /// as a shadow.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * 9,
                    TextureOffset.Y + DamageHeight + Row * 9, 9, 9),
                Color.White, 0, new Vector2(4, 7), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * 9,
                    TextureOffset.Y + DamageHeight + Row * 9, 9, 9),
                Color.Black * 0.3f, 0, new Vector2(4, 6), Scale, Se, 5f + Zdepth);
        }

        /// <summary>
        /// Has no Alive check, so every call sets Alive false and throws ten giblets.
        /// </summary>
        public override void Die()
        {
            Alive = false;
            for (int i = 0; i < 10; i++)
            {
                Game1.Particles.Add(new Giblet(Position,
                    GetRandomVelocity(1, 6, 1, 4), Game1.RandomNumber.Next(91, 93)));
            }
        }
    }
}
