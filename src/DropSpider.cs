using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Spider that waits high up on its thread and drops when the player comes near, then
    /// scuttles at the player in short dashes. startOnGround puts it straight on the ground (the
    /// spider farm), and PopOut throws it out of a bursting SpiderSac with the given direction.
    /// </summary>
    public class DropSpider : Enemy
    {
        private const float HANG_HEIGHT = 400;

        private bool onGround;

        public DropSpider(Vector3 position)
        {
            Name = "DropSpider";
            Position = position;
            StartPosition = position;
            Position.Y = HANG_HEIGHT;
            Size = new Vector3(10, 8, 6);
            Health = 2;
            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 12);
            DamageOffset = FrameSize.Y * 2;
            puffOffset = 0;
            AttackTimer = Game1.RandomNumber.Next(400, 800);
            GrappleOutcome = 1;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public void startOnGround()
        {
            onGround = true;
            Position.Y = 0;
            Velocity = Vector3.Zero;
        }

        /// <summary>
        /// v is a unit direction in X/Z; the spider is flung 4 units a frame that way with a small
        /// hop and lands a moment later.
        /// </summary>
        public void PopOut(Vector3 v)
        {
            onGround = true;
            Position.Y = 8;
            Velocity = new Vector3(v.X * 4, 5, v.Z * 4);
            AttackTimer = 600;
            SaveToMap = false;
        }

        /// <summary>
        /// Up on its thread it can be neither hit nor touched.
        /// </summary>
        public override bool CanAttack()
        {
            return onGround && Position.Y < 16;
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack())
                base.DamageMe(otherPosition, damage, force);
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (CanAttack())
                base.PlayerCollision(xz, damage);
        }

        public override void CollisionPlayer()
        {
            if (CanAttack())
                base.CollisionPlayer();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (!onGround)
            {
                // Hanging: sway a little and drop once the player is within 96 pixels sideways
                // and below it.
                if (Math.Abs(Game1.player.Position.X - Position.X) < 96 && Game1.player.Position.Z > Position.Z - 32 && Game1.player.Position.Z < Position.Z + 160)
                {
                    onGround = true;
                    Velocity = Vector3.Zero;
                    Game1.playSoundCue("blank030");
                }
                return;
            }

            if (GrapplePause != 2)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                        Frame = 0;
                }

                if (Position.Y <= 0 && DamageTimer < 1 && DazedTimer < 1)
                {
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (AttackTimer < 1)
                    {
                        AttackTimer = Game1.RandomNumber.Next(500, 900);
                        Velocity = GetVelocityToPlayer(Game1.RandomFloat(30, 45, 10), 0, 0);
                    }
                }

                // Gravity brings it down from its thread or from a hop.
                if (Velocity.Y > -10)
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y < 0)
                {
                    if (Velocity.Y < -4)
                    {
                        Game1.playSoundCue("blank047");
                        MakeFootDust();
                    }
                    Position.Y = 0;
                    Velocity.Y = 0;
                }

                if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
                else if (Velocity.X > 0) Se = SpriteEffects.None;

                VelocityToZero(0.1f);
                PositionPlusVelocities(0.4f);
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The thread runs from the top of the screen down to a hanging or falling spider.
            if (Position.Y > 0 && !onGround || Position.Y > 40)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 600), new Rectangle(0, 0, 1, 600), Color.White * 0.5f, 0, Vector2.Zero, new Vector2(4, 1), SpriteEffects.None, Position.Z + Zdepth - 0.001f);
            }
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            DrawShadow(spriteBatch);
        }
    }
}
