/*
 * Runs a translucent ghost that drifts toward a fixed bard position and is ended by the player's
 * torch. A looping tween bobs ypos, which lifts the sprite, shrinks its shadow and dims its light.
 * While alive, integrateTimer tracks progress. The player coming within 128 units with the torch
 * out jumps it to 1000 and shakes the sprite. Keeping the torch out raises both the timer and the
 * opacity, and past 1500 the ghost locks into a fade that ends by clearing Alive. Weapon hits have
 * no effect, and CanAttack depends on Alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class Ghost_Bard : Enemy
    {
        /// <summary>
        /// Bob height drawn above the ground, moved between 0 and 16 by the constructor's tween.
        /// </summary>
        float ypos;
        float randomRotation;
        bool idleMoving;
        int pauseAttackTimer;

        /// <summary>
        /// Below 800 the ghost is drifting at half opacity. From 800 up it is being revealed by the
        /// torch, and past 1500 it is finished.
        /// </summary>
        public int integrateTimer;
        /// <summary>
        /// Shake offsets moved by the reveal tween and added to the body and light draws.
        /// </summary>
        float xpadd;
        float zpadd; //to put the quest ghost in the middle on the bard
        float Alpha = 0.6f;
        /// <summary>
        /// Separate from the base Alive. Clearing this flag starts the fade, and Alive is cleared
        /// only when the fade reaches zero.
        /// </summary>
        bool alive = true;

        enum Animations { Idle, Moving }
        Animations animation = Animations.Moving;

        /// <summary>
        /// Target the ghost heads toward on every update.
        /// </summary>
        Vector3 bardPosition;

        public Ghost_Bard(Vector3 position, Vector3 bardpos)
        {

            Name = "Ghost";
            Position = position;
            StartPosition = position;
            Size = new Vector3(12, 16, 8);
            Health = 1;
            CollWithEnemies = false;
            AttackRadius = new Point(300, 300);
            SaveToMap = false;
            bardPosition = bardpos;
            SecondTimer = Game1.RandomNumber.Next(1400);

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

            // Moves ypos to 16 over 4 s after a 0.1 s delay, then reflects and repeats endlessly,
            // so the ghost rises and falls smoothly.
            tweener.Tween(this, new { ypos = 16f }, 4f, 0.1f).Ease(Ease.SineInOut).Reflect().Repeat(-1);

        }



        /// <summary>
        /// True only while Alpha is above 0.8, which is reached only once the torch has raised it.
        /// </summary>
        public override bool CanAttack()
        {
            if (Alpha > 0.8f)
            {
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Empty override, so weapon hits do nothing to this enemy.
        /// </summary>
        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {

        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (pauseAttackTimer > 0)
            {
                // Counts down in scaled ms after being set to 1000 on reveal or on contact.
                pauseAttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }

            if (alive)
            {
                if (integrateTimer < 800)
                {
                    // Alpha drops by 0.05 per update until it is no longer above 0.5, so it
                    // settles near half opacity.
                    if (Alpha > 0.5f)
                        Alpha -= 0.05f;

                    // Triggers the reveal when the player is within 128 units and TorchOut is
                    // above 0.
                    if (GetDistanceToPlayer() < 128 && Game1.player.TorchOut >0)
                    {
                        integrateTimer = 1000;
                        pauseAttackTimer = 1000;
                        animation = Animations.Moving;
                        Timer = 0;
                        Frame = 0;
                        SecondTimer = 0;
                        Velocity = Vector3.Zero;
                        idleMoving = false;
                        Game1.playSoundCue("blank101");
                        xpadd = 0;
                        zpadd = 0;
                        // Shakes the sprite by moving xpadd to 12 and zpadd to 8 over 0.12 s,
                        // reflected and repeated three times.
                        tweener.Tween(this, new { xpadd = 12, zpadd = 8 }, 0.12f, 0).Ease(Ease.SineInOut).Repeat(3).Reflect();
                    }
                }
                else
                {
                    if (Game1.player.TorchOut > 0)
                    {
                        // Counts raw, unscaled ms. From 1000 it needs just over 500 ms of
                        // continued torch to pass 1500, and it shows two dust particles each
                        // update.
                        integrateTimer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Alpha < 1f)
                            Alpha += 0.05f;
                        for (int i = 0; i < 2; i++)
                            Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 60), 8), new Vector3(0, 1, 0), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1, 0));
                    }
                    else
                    {
                        // Without the torch the timer falls. Once it is below 800, the next update
                        // goes back to the drifting branch, where the opacity fades again.
                        integrateTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        if (integrateTimer < 500 && Alpha > 0.5f)
                            Alpha -= 0.05f;
                    }

                    // Past 1500 the ghost is committed: alive is cleared, so the torch no longer
                    // matters.
                    if (integrateTimer > 1500)
                    {
                        DamageTimer = 400;
                        alive = false;// lock it in
                    }
                }

            }

            if (animation == Animations.Moving)
            {

                // Frames 0 to 7 advance every 100 ms of scaled time.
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


                // Recomputed every update, so the ghost keeps heading straight at bardPosition at
                // speed 1.
                float angleToOrigin = VectorToAngle(new Vector2(bardPosition.X - Position.X, bardPosition.Z - Position.Z));
                Vector2 velocity2 = AngleToVector(angleToOrigin) * 1f;
                Velocity = new Vector3(velocity2.X, 0, velocity2.Y);
            }


            // When X velocity is zero the previous facing is kept.
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;

            // X and Z are moved separately, with a player collision check after each, so contact
            // is handled one axis at a time.
            Position.X += Velocity.X;
            PlayerCollisionX();
            Position.Z += Velocity.Z;
            PlayerCollisionZ();
            VelocityToZero(0.1f);


            if (!alive)
            {
                // Starting from an Alpha of 1, the fade takes 20 updates; dust spawns on each of
                // them.
                Alpha -= 0.05f;

                if (Alpha <= 0)
                    Alive = false;// lock it in
                for (int i = 0; i < 2; i++)
                    Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 60), 8), new Vector3(0, 1, 0), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1, 0));
            }
        }

        public override void CollisionPlayer()
        {
            // Sets the pause before running the base contact handling.
            pauseAttackTimer = 1000;
            base.CollisionPlayer(); // do the other behaviour that this one derives from first
        }


        public override void Draw(SpriteBatch spriteBatch)
        {

            // Body sprite: 32×32 frames with the row chosen by the animation value, shifted by the
            // shake offsets, lifted by ypos and tinted by Alpha.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + xpadd, ((int)Position.Z - ypos + zpadd)), new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y + ((int)animation * 32), 32, 32), Color.White * Alpha, 0.0f, new Vector2(16, 24), Scale, Se, Position.Z + Zdepth);

            // The shadow frame at column offset 192 stays on the ground. Its opacity is 0.3 minus
            // Alpha/10 (0.25 at half opacity, 0.2 when solid), and its scale drops by ypos/50
            // (0.32 at the top of the bob).
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 192, TextureOffset.Y, 32, 32), Color.White * (0.3f - (Alpha / 10)), 0.0f, new Vector2(16, 24), Scale - (ypos / 50), Se, 6 + Zdepth);


        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {

            // Light intensity is (0.5 − ypos/70) × Alpha: 0.5 at ypos 0 with Alpha 1, and about
            // 0.27 at ypos 16.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + xpadd, ((int)Position.Z - ypos + zpadd)), new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y + ((int)animation * 32), 32, 32), Color.White * (0.5f - (ypos / 70)) * Alpha, 0.0f, new Vector2(16, 24), Scale, Se, 1f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The layer depth comes from the camera centre minus 360 plus the full mouse Y.
            float offset = (int)Game1.Camera.Center.Y - (360) + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) //also, hold shift to snap to 64
            {
                offset = (float)Math.Floor(offset / 64) * 64;
            }
            // For example, 130 becomes 128; with shift held, 130 snaps to 128, which this step
            // then keeps.
            offset = (float)Math.Floor(offset / 4) * 4; //Gets multiples of four anyway

            // Drawn at a fixed scale of 4 rather than Scale.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16, 24), 4, SpriteEffects.None, offset); //I'm looking for a way to make that z depth thing not get crazy small

        }

        /// <summary>
        /// Clears Alive immediately and releases a burst of 32 dust particles.
        /// </summary>
        public override void Die()
        {
            Alive = false;
            for (int i = 0; i < 32; i++)
                Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 60), 8), new Vector3(0, 1, 0), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1, 0));

        }
    }
}
