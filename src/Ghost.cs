/*
 * Runs a ghost that floats after the player and is worn down by holding a torch out near it. While
 * the torch is out within 128 units, integrateTimer jumps to 1000 and keeps climbing. Past 1500
 * the private alive flag clears and the ghost fades, and the base Alive is set to false once Alpha
 * reaches zero. Alpha, which also decides CanAttack, rises while the torch stays out and sinks
 * back toward 0.5 otherwise. Separately, an idle or moving state picks wander or chase movement, a
 * bobbing tween feeds ypos for drawing, and pauseAttackTimer holds the ghost idle after contact.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Ghost : Enemy
    {
        private Animations animation;
        /// <summary>
        /// Alpha moves in 0.05 steps per update, so it can pass the 0.5 and 1 bounds by less than
        /// one step. It scales the sprite, light and shadow tints.
        /// </summary>
        private float Alpha = 0.6f;
        private float ypos;
        private float randomRotation;
        private bool idleMoving;
        private int pauseAttackTimer;
        /// <summary>
        /// Below 800 the ghost is waiting to be revealed. From 800 up it is being revealed, rising
        /// with torch time and falling without it, and past 1500 it starts dying.
        /// </summary>
        public int integrateTimer;
        /// <summary>
        /// Fade flag kept apart from the base Alive: clearing it starts the fade-out, and Alive is
        /// cleared only when Alpha reaches zero.
        /// </summary>
        private bool alive = true;
        /// <summary>
        /// Extra draw offsets used for the jolt on reveal; they are added only when drawing and
        /// never change Position.
        /// </summary>
        private float xpadd;
        private float zpadd;

        public Ghost(Vector3 position)
        {
            Name = "Ghost";
            Position = position;
            StartPosition = position;
            Size = new Vector3(12f, 16f, 8f);
            Health = 1;
            CollWithEnemies = false;
            AttackRadius = new Point(300, 300);
            SecondTimer = Game1.RandomNumber.Next(1400);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
            // Tweens ypos toward 16 with sine easing, reflected and repeated with Repeat(-1), so
            // the sprite bobs. Draw lifts the sprite by ypos and shrinks the shadow by ypos/50.
            tweener.Tween(this, new { ypos = 16f }, 4f, 0.1f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }
        /// <summary>
        /// Contact only counts once Alpha passes 0.8. Starting from 0.5, that takes about seven
        /// 0.05 steps of holding the torch out during the reveal.
        /// </summary>
        public override bool CanAttack()
        {
            if (Alpha > 0.8f)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The body is empty, so weapon hits cause no reaction from this class.
        /// </summary>
        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            
        }
        public override void Update(GameTime gameTime)
        {
            // The tweener advances on time-scaled seconds, so the bobbing and the jolt slow with
            // TimeDelta in the same way as the millisecond timers.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (pauseAttackTimer > 0)
            {
                pauseAttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            if (alive)
            {
                if (integrateTimer < 800)
                {
                    if (Alpha > 0.5f)
                    {
                        this.Alpha -= 0.05f;
                    }
                    // The first reveal stops movement and pauses chasing for 1000 ms. It also
                    // zeroes and then tweens the draw offsets out to 12 and 8 and back, so the
                    // sprite jolts without changing Position.
                    if (GetDistanceToPlayer() < 128 && Game1.player.TorchOut > 0)
                    {
                        integrateTimer = 1000;
                        pauseAttackTimer = 1000;
                        animation = Animations.Idle;
                        Timer = 0;
                        Frame = 0;
                        SecondTimer = 0;
                        Velocity = Vector3.Zero;
                        idleMoving = false;
                        Game1.playSoundCue("blank101");
                        Game1.playSoundCue("blank101");
                        Game1.playSoundCue("blank101");
                        xpadd = 0f;
                        zpadd = 0f;
                        tweener.Tween(this, new
                        {
                            xpadd = 12,
                            zpadd = 8
                        }, 0.12f).Ease(Ease.SineInOut).Repeat(3).Reflect();
                    }
                }
                else
                {
                    // While revealed, each update with the torch out adds elapsed time and raises
                    // Alpha. For example, from 1000 the timer passes 1500 after a little over 500
                    // ms of scaled time, then DamageTimer is set and the fade starts. Without the
                    // torch the timer drains, Alpha drops once it is under 500, and under 800 the
                    // ghost falls back to waiting.
                    if (Game1.player.TorchOut > 0)
                    {
                        integrateTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Alpha < 1f)
                        {
                            Alpha += 0.05f;
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next((-28), 28), Game1.RandomNumber.Next(16, 60), 8f), new Vector3(0f, 1f, 0f), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1));
                        }
                    }
                    else
                    {
                        integrateTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (integrateTimer < 500 && Alpha > 0.5f)
                        {
                            this.Alpha -= 0.05f;
                        }
                    }
                    if (integrateTimer > 1500)
                    {
                        DamageTimer = 400;
                        this.alive = false;
                    }
                }
            }
            // Draw picks the sprite row as (int)animation times 32, so the enum order Idle, Moving
            // must match sheet rows 0 and 1.
            if (animation == Animations.Idle)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }
                // Chasing starts within 300 units unless pauseAttackTimer is still running; both
                // CollisionPlayer and the reveal set it to 1000.
                if (GetDistanceToPlayer() < 300 && pauseAttackTimer < 1)
                {
                    animation = Animations.Moving;
                    Timer = 0;
                    Frame = 0;
                    SecondTimer = 0;
                }
                else
                {
                    // Otherwise, every 2000 ms of scaled time the ghost toggles between drifting
                    // on a new random heading and staying put. While drifting, the velocity is
                    // reset on each update to a unit vector from that angle.
                    SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer > 2000)
                    {
                        SecondTimer = 0;
                        if (!idleMoving)
                        {
                            idleMoving = true;
                            randomRotation = GetNewRotation();
                        }
                        else
                        {
                            idleMoving = false;
                        }
                    }
                    if (idleMoving)
                    {
                        Vector2 vf = AngleToVector(randomRotation);
                        Velocity = new Vector3(vf.X, 0f, vf.Y);
                    }
                }
            }
            else if (animation == Animations.Moving)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                }
                // Chase velocity is recomputed on each update at speed 1. Leaving the 300-unit
                // range returns the ghost to idle with its timers reset.
                if (GetDistanceToPlayer() < 300)
                {
                    Velocity = GetVelocityToPlayer(1f, 0, 0);
                    SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
                else
                {
                    animation = Animations.Idle;
                    Timer = 0;
                    Frame = 0;
                    SecondTimer = 0;
                }
            }
            if (Velocity.X < 0f)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0f)
            {
                Se = SpriteEffects.None;
            }
            // Each axis is moved and checked against the player separately, X before Z. Velocity
            // is then damped, which also lets the idle drift ease to a stop.
            Position.X += Velocity.X * Game1.TimeDelta;
            PlayerCollisionX();
            Position.Z += Velocity.Z * Game1.TimeDelta;
            PlayerCollisionZ();
            VelocityToZero(0.1f);
            // After alive clears, Alpha drops 0.05 per update whichever branch ran above, shedding
            // two dust particles each time. From 1.0 it reaches zero in about 20 updates.
            if (!alive)
            {
                this.Alpha -= 0.05f;
                if (this.Alpha <= 0f)
                {
                    Alive = false;
                }
                for (int j = 0; j < 2; j++)
                {
                    Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next((-28), 28), Game1.RandomNumber.Next(16, 60), 8f), new Vector3(0f, 1f, 0f), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1));
                }
            }
        }
        public override void CollisionPlayer()
        {
            // Touching the player sends the ghost back to idle and blocks chasing for 1000 ms
            // before the base contact handling runs.
            pauseAttackTimer = 1000;
            animation = Animations.Idle;
            Timer = 0;
            Frame = 0;
            SecondTimer = 0;
            base.CollisionPlayer();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite is shifted by the jolt offsets and raised by ypos. The second call draws
            // a ground shadow at a fixed depth of 6 plus Zdepth, with tint 0.3 minus Alpha/10
            // (0.25 at Alpha 0.5, 0.2 at 1). The shadow shrinks as ypos grows.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + xpadd, (int)Position.Z - ypos + zpadd), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + (int)animation * 32, 32, 32), Color.White * this.Alpha, 0f, new Vector2(16f, 24f), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 192, TextureOffset.Y, 32, 32), Color.White * (0.3f - this.Alpha / 10f), 0f, new Vector2(16f, 24f), Scale - ypos / 50f, Se, 6f + Zdepth);     
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The light pass fades as the ghost bobs up: the tint factor is 0.7 at ypos 0 and
            // about 0.47 at ypos 16, both then multiplied by Alpha.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + xpadd, (int)Position.Z - ypos + zpadd), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + (int)animation * 32, 32, 32), Color.White * (0.7f - ypos / 70f) * this.Alpha, 0f, new Vector2(16f, 24f), Scale, Se, 1f);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload draws the first frame at scale 4 at a given screen point, with depth
            // taken from camera center Y minus 360 plus mouse Y.
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                depth = depth / 64f * 64f;
            }
            depth = depth / 4f * 4f;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16f, 24f), 4f, SpriteEffects.None, depth);
        }
        /// <summary>
        /// Dying this way skips the fade: Alive is cleared at once and 32 dust particles burst out.
        /// </summary>
        public override void Die()
        {
            Alive = false;
            for (int i = 0; i < 32; i++)
            {
                Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next((-28), 28), Game1.RandomNumber.Next(16, 60), 8f), new Vector3(0f, 1f, 0f), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1));
            }
        }
        private enum Animations
        {
            Idle,
            Moving
        } 
    }
}
