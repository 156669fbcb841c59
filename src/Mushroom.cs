/*
 * A mushroom enemy that rests, then jumps in chains of three, driven by a three-state animation
 * enum. Idle loops frames 0 and 1 until SecondTimer reaches 4, then steps through frame 2 to 3 and
 * launches. Jump moves the height itself and switches to Land on touching the ground. Land plays
 * frames 5 and 6 and, through jumpCount, either chains straight into another jump or returns to a
 * full rest. DamageMe and CollisionPlayer change the pacing by setting those same counters, and
 * Die may leave a pickup in the current level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Mushroom : Enemy
    {

        enum Animations
        {
            Idle,
            Jump,
            Land
        }
        Animations animation;
        float shadowScale;
        float shadowAlpha;
        /// <summary>
        /// Landings in the current chain; at 3 the chain ends and resets to 0.
        /// </summary>
        int jumpCount;

        public Mushroom(Vector3 position)
        {
            Name = "Mushroom";
            Health = 5;
            Position = position;
            StartPosition = position;

            Size = new Vector3(14, 16, 8);

            // Frames are 32x32 cells. Row picks one of three sprite rows at random, and
            // DamageOffset is three cell heights, 96 pixels.
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 26);
            Row = Game1.RandomNumber.Next(3);
            DamageOffset = 3 * FrameSize.Y;

            // Starting SecondTimer at 0 to 3 staggers mushrooms placed together.
            SecondTimer = Game1.RandomNumber.Next(4);

            // Raises the death smoke puff 16 units.
            puffOffset = 16;


            if (Game1.USE_TAOS == true)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }

        }



        public override void Update(GameTime gameTime)
        {

            switch (animation)
            {
                case Animations.Idle:

                    // Elapsed ms are scaled by TimeDelta and truncated to int.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if (Timer > 200)
                    {
                        Timer = 0;

                        Frame++;

                        // Each tick past frame 1 loops back to 0 while SecondTimer is under 4.
                        // From 0 that is four two-tick loops, about 1.6 s, before frames 2 and 3
                        // play.
                        if (Frame > 1 && SecondTimer < 4)
                        {
                            SecondTimer++;

                            Frame = 0;
                        }

                        if (Frame == 3)
                        {
                            // GetNewVelocity gives the ground velocity from a random value, and
                            // Velocity.Y is then replaced with a separate random launch speed.
                            Velocity = GetNewVelocity(Game1.RandomFloat(55, 65, 10f));
                            Velocity.Y = Game1.RandomFloat(65, 75, 10f);

                            animation = Animations.Jump;


                            Game1.playSoundCue("hop_9", Position);
                        }
                    }

                    break;
                case Animations.Jump:

                    if (Velocity.Y > 0.0f)
                    {
                        Frame = 3;
                    }
                    else
                    {
                        Frame = 4;
                    }

                    // Gravity of 0.4 per frame, scaled by TimeDelta, until the fall speed reaches
                    // -11.
                    if (Velocity.Y > -11)
                    {
                        Velocity.Y -= 0.4f * Game1.TimeDelta;
                    }

                    Position.Y += Velocity.Y * Game1.TimeDelta;

                    // Touching ground clamps height, clears velocity, starts Land at frame 5 and
                    // raises dust 10 units ahead on Z.
                    if (Position.Y < 0)
                    {
                        Position.Y = 0;
                        Velocity.Y = 0;
                        Frame = 5;
                        Timer = 0;
                        animation = Animations.Land;
                        Velocity = Vector3.Zero;

                        Game1.playSoundCue("blank127", Position);

                        Game1.makeLandDust(Position + new Vector3(0, 0, 10), 1);
                    }

                    break;

                case Animations.Land:

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    // Land frames advance every 60 ms. Passing 6 returns to Idle at frame 1.
                    if (Timer > 60)
                    {
                        Timer = 0;

                        Frame++;

                        if (Frame > 6)
                        {
                            Frame = 1;

                            animation = Animations.Idle;

                            SecondTimer = 0;

                            jumpCount++;

                            // After landings 1 and 2, SecondTimer is set to 4, so the next idle
                            // tick moves 1 to 2 without looping and the one after launches. The
                            // third landing resets jumpCount and leaves SecondTimer at 0 for the
                            // full rest.
                            if (jumpCount < 3)
                            {
                                SecondTimer = 4;

                                Frame = 1;
                            }
                            else
                            {
                                jumpCount = 0;
                            }
                        }
                    }

                    break;
            }

            // Facing follows horizontal velocity; at zero the last facing is kept.
            if (Velocity.X < 0.0f)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0.0f)
            {
                this.Se = SpriteEffects.None;
            }

            // Movements. 

            VelocityToZero(0.1f);

            // The shared movement helpers run after the animation state has set this frame's
            // velocity.
            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);

                // At height 100 the shadow is scale 3 and alpha 0.1.
                shadowScale = 4 - Position.Y / 100f;
                shadowAlpha = 0.3f - Position.Y / 500f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // A positive DamageHeight replaces the Row offset, so a hit frame comes from the
            // damage row instead of the mushroom's own row.
            if (DamageHeight > 0)
            {
                spriteBatch.Draw(Sprite,
              new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
              new Rectangle(
               TextureOffset.X + (Frame * FrameSize.X) // frame
               , TextureOffset.Y + this.DamageHeight
               , FrameSize.X, FrameSize.Y),
               Color.White,
               0f,
               Center,
               Scale,
               Se, Position.Z + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Sprite,
              new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
              new Rectangle(
               TextureOffset.X + (Frame * FrameSize.X) // frame
               , TextureOffset.Y + Row*FrameSize.Y
               , FrameSize.X, FrameSize.Y),
               Color.White,
               0f,
               Center,
               Scale,
               Se, Position.Z + Zdepth);
            }

            // Shadow...

            spriteBatch.Draw(Sprite,
                   new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(TextureOffset.X + (7 * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y),
                   Color.White * shadowAlpha,
                   0f,
                   new Vector2(FrameSize.X, FrameSize.Y) / 2,
                   shadowScale,
                   Se, 5 + Zdepth);

        }

        public override void Die()
        {
            Alive = false;

            Game1.playSoundCue("poof");

            // Make a small smoke puff.

            Game1.Particles.Add(new SmokePuff(new Vector3((int)this.Position.X, (int)this.Position.Y + puffOffset, (int)this.Position.Z), puffScale, puffScale, false));

            // Next(10) returns 0 to 9, so 6 to 9 gives a 40 percent chance of a pickup.
            if (Game1.RandomNumber.Next(10) > 5)
            {
                // The pickup starts at scale 2, scaleThis is then called on it, and it is added to
                // the current level's objects.
                PickUpItem pickUp = new PickUpItem(Position);

                pickUp.IDNumber = 2;

                pickUp.Scale = 2;
                pickUp.scaleThis(4.0f, 0.3f, false, 0, 0f);

                pickUp.SaveToMap = false;

                Game1.CurrentLevel.LevelObjects.Add(pickUp);
            }
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // After a hit the idle wait is two loops instead of four, and jumpCount 1 means two
            // more landings before the long rest.
            jumpCount = 1;
            SecondTimer = 2;
            base.DamageMe(otherPosition, damage, force);

        }
        public override void CollisionPlayer()
        {
            // Touching the player resets the idle wait, and jumpCount 5 makes the next landing go
            // past 3, so that landing ends the chain.
            jumpCount = 5;
            SecondTimer = 0;
            base.CollisionPlayer();

        }

    }


}
