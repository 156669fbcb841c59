/*
 * Runs an armadillo enemy as a state machine kept in the private animation field. The armadillo
 * idles and wanders in random bursts, rolls into a shell when struck, and can unroll back to
 * idling. Update advances the current state using Timer for frame pacing and SecondTimer for state
 * length, both driven by elapsed milliseconds scaled by Game1.TimeDelta. It then sets facing from
 * horizontal velocity, applies velocities and calls BaseUpdate. DamageMe starts the roll, and
 * reaching frame 10 of the roll replaces the armadillo with a pickup in the level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    public class Armadillo : Enemy
    {
        /// <summary>
        /// Defaults to Idle, the enum's first value, so a new armadillo first waits out the
        /// SecondTimer set in the constructor.
        /// </summary>
        private Animations animation;

        public Armadillo(Vector3 position)
        {
            this.Name = "Armadillo";
            Health = 5;
            this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(14, 16, 8);
            this.FrameSize = new Point(32, 22);
            this.Center = new Vector2(16, 15);
            this.DamageOffset = this.FrameSize.Y;
            // A random first idle of 0–1499 ms, so armadillos spawned together start walking at
            // different moments.
            this.SecondTimer = Game1.RandomNumber.Next(1500);
            this.puffOffset = 8;
            this.GrappleOutcome = 3;
            // With USE_TAOS the sprite comes from a shared atlas at the offset stored under
            // "Armadillo.png"; otherwise its own texture is loaded by name.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            if (this.animation == Animations.Idle)
            {
                // Idle bleeds off any walk or knockback velocity while SecondTimer counts down.
                // Once the timer goes negative, a walk starts with a velocity from
                // GetNewVelocity(2f) and a walk length of 1500–2499 ms.
                this.VelocityToZero(0.2f);
                SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(SecondTimer < 0)
                {
                    this.Timer = 0;
                    this.Frame = 0;
                    this.animation = Animations.Walk;
                    this.Velocity = GetNewVelocity(2f);
                    SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                }
            }
            else if (this.animation == Animations.Walk)
            {
                SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Walk frames 0–3 advance every 100 ms. The walk ends only when a cycle wraps to
                // frame 0 and SecondTimer has run out, so it stops on a full cycle. Walk velocity
                // is kept and only decays once back in Idle.
                if (Timer > 100)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if (this.Frame > 3)
                    {
                        this.Frame = 0;
                        if (SecondTimer < 1)
                        {
                            this.animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                        }
                    }
                }
            }
            else if(this.animation == Animations.RollUp)
            {
                // RollUp is entered at frame 6 from DamageMe. After four 80 ms steps (about 320
                // ms) it reaches frame 10 and drops a PickUpableGeneric 4 units toward negative Z
                // with this sprite's facing; the armadillo itself is then marked dead.
                this.VelocityToZero(0.2f);
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if(Frame == 10)
                    {
                        PickUpableGeneric p = new PickUpableGeneric(this.Position + new Vector3(0, 0, -4));
                        p.Row = 25;
                        p.Se = this.Se;
                        p.Size.Z -= 2;
                        p.shadowAlpha = 0.3f;
                        p.shadowScale = 4;
                        Game1.CurrentLevel.LevelObjects.Add(p);
                        this.Alive = false;
                    }
                }
                // SecondTimer counts up here from the 0 set in DamageMe. Past 2000 ms the shell
                // switches to unrolling from frame 11.
                SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(SecondTimer > 2000)
                {
                    this.animation = Animations.DeRoll;
                    this.Frame = 11;
                    this.Timer = 0;
                }
            }
            else if(this.animation == Animations.DeRoll)
            {
                // DeRoll plays frames backward from 11 every 80 ms. After seven steps, frame 4 is
                // below 5, so it returns to Idle at frame 0 with a new 1500–2499 ms wait.
                this.VelocityToZero(0.2f);
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame--;
                    if (Frame < 5)
                    {
                        this.Frame = 0;
                        this.animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }
                }
            }

            // Facing follows horizontal movement; at zero X velocity the previous facing is kept.
            if (this.Velocity.X < 0)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }
            else if (this.Velocity.X > 0)
            {
                this.Se = SpriteEffects.None;
            }

            this.PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is drawn raised by Y above its ground point. The second draw is a ground
            // shadow from column 12 of the first sheet row, at 30% alpha and scale 4, on a fixed
            // layer of 5 plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, 
                TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 12 * FrameSize.X,
                TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, 4, Se, 5 + Zdepth);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Only a standing or walking armadillo reacts, and only to positive damage; health is
            // not changed and the base handler is not called. It curls up and is knocked away from
            // the player: the X/Z offset from the player becomes an angle, then a direction scaled
            // by 6, with an upward component of 6.
            if (this.animation == Animations.Walk || this.animation == Animations.Idle)
            {
                if (damage > 0)
                {
                    this.animation = Animations.RollUp;
                    this.Frame = 6;
                    this.Timer = 0;
                    this.SecondTimer = 0;
                    this.DamageTimer = 101;
                    float f = VectorToAngle(new Vector2(this.Position.X - Game1.player.Position.X, this.Position.Z - Game1.player.Position.Z));
                    Vector2 v = AngleToVector(f) * 6;
                    this.DamageVelocity = new Vector3(v.X, 6, v.Y);
                }
            }
        }

        public override void CollisionPlayer()
        {
            // Touching the player drops the current state back to Idle at frame 0 before the base
            // contact handling runs.
            this.animation = Animations.Idle;
            this.Frame = 0;
            this.Timer = Game1.RandomNumber.Next(500, 1500);
            base.CollisionPlayer();
        }

        public override void HitSomething()
        {
            // Caps SecondTimer at 800 ms, so a walk or idle phase with longer to go ends sooner.
            if (this.SecondTimer > 800)
                this.SecondTimer = 800;
            base.HitSomething();
        }

        /// <summary>
        /// Starts the armadillo curled: it unrolls from frame 11 and then carries on as a normal
        /// idle armadillo.
        /// </summary>
        public void startRolledUp()
        {
            this.animation = Animations.DeRoll;
            this.Frame = 11;
            this.Timer = 0;
        }

        private enum Animations
        {
            Idle,
            Walk,
            RollUp,
            DeRoll,
            UpsideDown
        }
    }
}
