/*
 * Drives a small rat that sits idle, sometimes rears up, and runs in random bursts with occasional
 * hops. Idle counts SecondTimer down, then either plays the stand-up animation or starts a run;
 * forceRun makes the timeout after a stand-up always start a run. A run lasts 2 to 3 seconds at a
 * random speed of 1 to 3 and can hop on frame 1 when the player is near. State changes are skipped
 * while DamageTimer is 100 or more, but facing, gravity and movement still run every update. A
 * second Draw overload draws the rat at a given screen point, with depth set from the mouse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Rat : Enemy
    {
        public Rat(Vector3 position)
        {
            Name = "Rat";
            Health = 1;
            Position = position;
            StartPosition = position;
            Size = new Vector3(12, 8, 6);
            DamageOffset = 36;
            puffScale = 3f;
            SecondTimer = Game1.RandomNumber.Next(500, 2000);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        enum Animations
        {
            Idle, IdleStandUp, Run
        }
        Animations animation;

        bool forceRun;

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (DamageTimer < 100)
            {


                if (animation == Animations.Idle)
                {
                    VelocityToZero(0.4f);
                    Row = 0;
                    Frame = 0;
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        // Next(10) > 4 holds for 5 of the 10 values, so half of the allowed
                        // timeouts stand up.
                        if (Game1.RandomNumber.Next(10) > 4 && !forceRun)
                        {
                            forceRun = true;
                            animation = Animations.IdleStandUp;
                            Row = 0;
                            Frame = 0;
                            Timer = 0;
                        }
                        else
                        {
                            forceRun = false;
                            animation = Animations.Run;
                            Row = 1;
                            Frame = 0;
                            Timer = 0;
                            // Next(1, 4) gives a speed of 1, 2 or 3.
                            Velocity = GetNewVelocity(Game1.RandomNumber.Next(1, 4));
                            SecondTimer = Game1.RandomNumber.Next(2000, 3000);
                        }
                    }
                }
                else if (animation == Animations.IdleStandUp)
                {
                    VelocityToZero(0.4f);
                    Row = 0;
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 2)
                        {
                            // At frame 2, Timer is set to between −1000 and −501, holding that
                            // pose for about 0.58 to 1.08 s before frame 3.
                            Timer = Game1.RandomNumber.Next(-1000, -500);
                            Game1.playSoundCue("blank054", Position);
                        }
                        if (Frame > 5)
                        {
                            Frame = 0;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(500, 1000);
                        }
                    }
                }
                else if (animation == Animations.Run)
                {
                    Row = 1;
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        if (Frame == 1)
                        {
                            Game1.playSoundCue("blank030", Position);
                            // A hop needs the rat on the ground, 6 of 10 random values and the
                            // player within 120. Setting Velocity.Y to 5 lifts it about 22.5 units
                            // over the next nine updates.
                            if (Position.Y == 0 && Game1.RandomNumber.Next(10) > 3 && GetDistanceToPlayer() < 120)
                            {
                                Velocity.Y = 5;
                            }
                        }
                        Frame++;
                        if (Frame > 3)
                            Frame = 0;
                    }
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Row = 0;
                        Frame = 0;
                        Timer = 0;
                        animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }
                }
            }

            // Facing changes only for nonzero X velocity; negative X flips the sprite.
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;



            // Gravity takes 0.5 per update down to a floor of −8, and Position.Y is clamped at the
            // ground.
            if (Velocity.Y > -8)
                Velocity.Y -= 0.5f;
            Position.Y += Velocity.Y;
            if (Position.Y < 0)
                Position.Y = 0;


            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body uses 28 by 18 cells chosen by Frame and Row and is raised by Position.Y.
            // The second draw is a 30% shadow from cell 4 of row 1, left at ground level with a
            // fixed depth of 5 plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 28, TextureOffset.Y + DamageHeight + Row * 18, 28, 18), Color.White, 0, new Vector2(14, 14), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 28 * 4, TextureOffset.Y + 18, 28, 18), Color.White * 0.3f, 0, new Vector2(14, 8), Scale, Se, 5 + Zdepth);

        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth is the world Y under the mouse: camera centre Y minus half the camera height
            // plus the mouse Y.
            float zpos = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                zpos = zpos / 64f * 64;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 28, 18), Color.White, 0, new Vector2(14, 14), Scale, SpriteEffects.None, zpos);
        }


        public override void CollisionPlayer()
        {
            // Touching the player drops any state back to Idle with a 0.5 to 1 s wait.
            Frame = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(500, 1000);
            base.CollisionPlayer();
        }

        public override void HitSomething()
        {

            // A wall hit shortens the current wait or run to at most 800 ms.
            if (SecondTimer > 800)
                SecondTimer = 800;
        }
    }
}
