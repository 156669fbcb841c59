/*
 * A snake that alternates Idle and Run phases, timed by SecondTimer, whenever DamageTimer is below
 * 100. In Idle it slows and counts down; in Run it animates frames 0 to 4 and, while the player is
 * within AttackRadius.X, re-rolls its velocity on every frame step. Touching the player or taking
 * damage forces Idle with a short pause. HitSomething shortens any long run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Snake : Enemy
    {
        enum Animations { Idle, Run }
        Animations animation;

        public Snake(Vector3 position)
        {
            Name = "Snake";
            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 8, 6);
            FrameSize = new Point(34, 16);
            Center = new Vector2(17, 10);
            Health = 3;
            DamageOffset = 16;
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (DamageTimer < 100)
            {
                if (animation == Animations.Idle)
                {
                    VelocityToZero(.4f);
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        animation = Animations.Run;
                        Timer = 0;
                        // When the player is within AttackRadius.X at the start of a run, the run
                        // gets 7–11 s; otherwise it gets 2–3 s.
                        Velocity = GetNewVelocity(2);
                        if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(Game1.player.Position.X, Game1.player.Position.Z)) < AttackRadius.X)
                        {
                            SecondTimer = Game1.RandomNumber.Next(7000, 11000);
                        }
                        else SecondTimer = Game1.RandomNumber.Next(2000, 3000);
                    }
                }
                else if (animation == Animations.Run)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (GetDistanceToPlayer() < 200 && Game1.RandomNumber.Next(1, 100) > 98) Game1.playSoundCue("blank153");
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 4) Frame = 0;
                        // Near the player the direction is re-rolled every 100 ms. Otherwise any
                        // remaining run time over 1000 is cut to 1000, so a run far from the
                        // player ends about a second after its first frame step.
                        if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(Game1.player.Position.X, Game1.player.Position.Z)) < AttackRadius.X) Velocity = GetNewVelocity(2);
                        else if (SecondTimer > 1000) SecondTimer = 1000;
                    }
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        animation = Animations.Idle;
                        // When the run ends it rests 500–999 ms before the next run.
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }
                }
            }

            if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0) Se = SpriteEffects.None;
            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z);
            // A 30% shadow from frame column 6 is drawn at ground level, ignoring Y, with depth
            // Z-2.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 6 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * .3f, 0, Center, Scale, Se, Position.Z-2);
        }

        public override void CollisionPlayer()
        {
            animation = Animations.Idle;
            // Touching the player rests it for 1000–1499 ms before it runs again.
            SecondTimer = Game1.RandomNumber.Next(1000,1500);
            base.CollisionPlayer();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(500, 1000);
            base.DamageMe(otherPosition, damage, force);
        }

        public override void HitSomething()
        {
            // This caps only the time left in the current phase. For example, a 9000 ms run drops
            // to 4000 ms, while a 2500 ms run is left unchanged.
            if (SecondTimer > 4000) SecondTimer = 4000;
        }
    }
}
