/*
 * Drives a water enemy that alternates between drifting on a random heading and standing still.
 * Update runs a two-state timer cycle and moves along X and then Z, with a collision pass after
 * each axis, before handing off to BaseUpdate. HitSomething rewinds the shared AttackTimer, and
 * Draw picks the sprite column from Frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class OctoWater : Enemy
    {
        /// <summary>
        /// 0 while drifting and then stopping, 1 while standing still before a new heading is
        /// chosen.
        /// </summary>
        private int state;

        public OctoWater(Vector3 position)
        {
            this.Name = "OctoWater"; this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(14f, 16f, 8f);
            this.Health = 6;
            this.FrameSize = new Point(24, 22);
            this.Center = new Vector2(12f, 16f);
            this.DamageOffset = this.FrameSize.Y;
            // Random starting timers keep several of these enemies from animating and turning in
            // step.
            this.Timer = Game1.RandomNumber.Next(100);
            this.AttackTimer = Game1.RandomNumber.Next(1000);
            this.CollisionInts = new int[10]{ 1, 17, 19, 22, 25, 26, 27, 31, 37, 40 };
            // With Game1.USE_TAOS set, the sprite is found through an offset looked up by file
            // name instead of loading its own texture.
            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            if (this.state == 0)
            {
                // Elapsed milliseconds are scaled by Game1.TimeDelta, so every timer here follows
                // game speed.
                this.Timer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                if (this.Timer > 100)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    if (this.Frame > 5)
                        this.Frame = 0;
                }
                this.AttackTimer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                // Velocity is zeroed from 900 ms, which leaves about 100 ms of standstill before
                // the switch to state 1 at 1000 ms.
                if (this.AttackTimer > 900)
                    this.Velocity = Vector3.Zero;
                if (this.AttackTimer > 1000)
                {
                    this.Frame = 0;
                    this.Timer = 0;
                    this.state = 1;
                    this.AttackTimer = 0;
                }
            }
            else if (this.state == 1)
            {
                this.Timer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                if (this.Timer > 100)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    if (this.Frame > 5)
                        this.Frame = 0;
                }
                this.AttackTimer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                // After 1600 ms standing still, a random angle scaled by 2 becomes the X/Z
                // velocity and drifting starts again.
                if (this.AttackTimer > 1600)
                {
                    this.AttackTimer = 0;
                    this.state = 0;
                    this.Timer = 0;
                    this.Frame = 0;
                    Vector2 direction = this.AngleToVector(Game1.RandomFloat(-314, 314, 100f)) * 2f;
                    this.Velocity = new Vector3(direction.X, 0.0f, direction.Y);
                }
            }
            this.DamageVelocityToZero(0.4f);
            // While GrapplePause is nonzero neither velocity is applied, but the collision passes
            // still run.
            if (this.GrapplePause == 0)
            {
                this.Position.X += this.Velocity.X * Game1.TimeDelta;
                this.Position.X += this.DamageVelocity.X * Game1.TimeDelta;
            }
            this.CollisionX();
            if (this.GrapplePause == 0)
            {
                this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
                this.Position.Z += this.DamageVelocity.Z * Game1.TimeDelta;
            }
            this.CollisionZ();
            this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 1000);
        }

        public override void HitSomething()
        {
            // Timers above 500 are pulled back to 500, so in state 0 the drift lasts about another
            // 400 ms before the 900 ms stop.
            if (this.AttackTimer <= 500)
                return;
            this.AttackTimer = 500;
        }

        public override void Die()
        {
            this.Alive = false;
            Game1.playSoundCue("blank053");
            SmokePuff smokePuff = new SmokePuff(new Vector3((int)this.Position.X, (int)this.Position.Y + this.puffOffset, (int)this.Position.Z), 5f, 4f, false);
            Game1.Particles.Add(smokePuff);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row is always 0, and DamageHeight shifts the source rectangle down.
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + 0 * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, 0.0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
        }
    }
}
