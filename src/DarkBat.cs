/*
 * A bat enemy that rests unseen until the player is near, then flaps down to a lower height and
 * darts about in random bursts. Update first waits in the rest frame 2 until the player is within
 * 330 units. It then cycles wing frames 0 and 1 and, every second wing cycle, plays a flap sound
 * and, once SecondTimer has run out, picks a new velocity. Its collision overrides push against
 * other enemies only and ignore level objects. The two-argument Draw overload chooses its depth
 * from the mouse position.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class DarkBat : Enemy
    {
        /// <summary>
        /// Each bat gets its own wing speed of 90 to 129 ms per frame, so a group does not flap in
        /// step.
        /// </summary>
        private int frameRate = Game1.RandomNumber.Next(90, 130);
        /// <summary>
        /// Counts wing cycles so that the sound and a new velocity come only on every second cycle.
        /// </summary>
        private int oddeven;

        public DarkBat(Vector3 position)
        {
            this.Name = "DarkBat";
            this.Position = position;
            // Y is height: the bat starts 64 units up and later sinks to 32.
            this.Position.Y = 64f;
            this.StartPosition = position;
            this.Size = new Vector3(12f, 16f, 8f);
            base.Health = 4;
            this.CollisionInts = new int[0];
            this.FrameSize = new Point(15, 12);
            this.Center = new Vector2(7f, 6f);
            this.DamageOffset = this.FrameSize.Y;
            this.puffOffset = 40;
            // Frame 2 is the resting frame; Draw omits the shadow for it, and Update waits in it
            // until the player comes near.
            this.Frame = 2;
            // A random 0 to 999 ms delay before the first dart once awake.
            this.SecondTimer = Game1.RandomNumber.Next(0x3e8);
            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
            }
        }

        public override void CollisionPlayer()
        {
            // Touching the player stops the bat and holds off the next dart for 800 ms.
            this.SecondTimer = 800;
            this.Velocity = Vector3.Zero;
            base.CollisionPlayer();
        }

        public override void CollisionX()
        {
            Rectangle rectangle = this.GetRectangle();
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                // Only enemies that collide with other enemies count, and those with GrapplePause
                // 2 are skipped. The overlapped enemy is told the axis, and the bat registers a
                // hit on itself for each overlap.
                if (((enemy != this) && enemy.CollWithEnemies) && (enemy.GrapplePause != 2))
                {
                    if (enemy.GetRectangle().Intersects(rectangle))
                    {
                        enemy.EnemyCollision("x", this);
                        base.HitSomething();
                    }
                }
            }
        }

        public override void CollisionZ()
        {
            Rectangle rectangle = this.GetRectangle();
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                if (((enemy != this) && enemy.CollWithEnemies) && (enemy.GrapplePause != 2))
                {
                    if (enemy.GetRectangle().Intersects(rectangle))
                    {
                        enemy.EnemyCollision("z", this);
                        base.HitSomething();
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Depth adds height to ground Z, so the raised bat sorts in front of things on the
            // ground at the same Z.
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, ((int)this.Position.Z) - ((int)this.Position.Y)), new Rectangle(this.TextureOffset.X + (this.Frame * this.FrameSize.X), this.TextureOffset.Y + this.DamageHeight, this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, (this.Position.Z + this.Position.Y) + this.Zdepth);
            if (this.Frame != 2)
            {
                // A 30% shadow from frame 3 at ground level, fixed at depth 5, drawn only once the
                // bat is awake.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + (3 * this.FrameSize.X), this.TextureOffset.Y + 0, this.FrameSize.X, this.FrameSize.Y), Color.White * 0.3f, 0f, this.Center, this.Scale, this.Se, 5f + this.Zdepth);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth for this placement view comes from the mouse Y put into world space, using the
            // camera centre minus 360, plus 64.
            float y = (((int)Game1.Camera.Center.Y) - 360f) + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift))
            {
                y = y / 64f * 64f;
            }
            if (Input.IsKeyDown(Keys.RightShift))
            {
                y = y / 64f * 64f + 32f;
            }
            // Drawn 64 px above the given point, matching the starting height.
            spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, ((int)position.Y) - 0x40), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, y + 64f);
        }

        public override void LevelObjectColl(string xy)
        {
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update(((float)gameTime.ElapsedGameTime.TotalSeconds) * Game1.TimeDelta);
            // While DamageTimer runs, all behaviour is frozen, but the position update below still
            // runs so knockback moves the bat.
            if (this.DamageTimer < 1)
            {
                if (this.Frame == 2)
                {
                    if (this.GetDistanceToPlayer() < 330)
                    {
                        this.Frame = 0;
                    }
                }
                else {
                    if (this.SecondTimer > 0) {
                        this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    }
                    if (this.Position.Y > 32f) {
                        // The descent is 0.1 per update, not per millisecond, from 64 down to 32.
                        this.Position.Y -= 0.1f;
                    }
                    this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (this.Timer > this.frameRate) {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 1) {
                            this.Frame = 0;
                            this.oddeven++;
                            if (this.oddeven > 1)
                            {
                                this.oddeven = 0;
                                Game1.playSoundCue("blank175", this.Position);
                                if (this.SecondTimer < 1)
                                {
                                    // A new random speed is chosen only on a sound beat whose
                                    // pause has run out; otherwise the current velocity carries
                                    // on.
                                    this.Velocity = this.GetNewVelocity(Game1.RandomFloat(20, 0x1e, 10f));
                                }
                            }
                        }
                    }
                }
            }
            this.PositionPlusVelocities(0.4f);
            base.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }
    }
}
