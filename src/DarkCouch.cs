/*
 * Drives a lunging enemy that stays still until the player enters its attack rectangle, plays a
 * wake-up animation, and then keeps leaping at the player in runs of four hops. The hops within a
 * run are separated by short random pauses, and runs by a longer rest. Update advances Frame on
 * every 80 ms of Timer and uses frame ranges as states: 0 is waiting, 1 to 6 is waking, and 8 to
 * 11 is hopping. Taking damage or touching the player drops it back to frame 8 with a pause and no
 * motion, which restarts the hop from its windup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class DarkCouch : Enemy
    {
        public DarkCouch(Vector3 position)
        {
            Name = "DarkCouch";
            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 16, 12);
            Health = 6;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 24);
            DamageOffset = FrameSize.Y;
            puffOffset = 36;
            // SecondTimer starts at a random value from 0 to 999, and the wake-up repeats frames 4
            // and 5 only while it is exactly 0.
            SecondTimer = Game1.RandomNumber.Next(1000);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        /// <summary>
        /// Hops finished in the current run; the fourth one ends the run.
        /// </summary>
        int counter;
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (DamageTimer < 1)
            {
                if (Frame == 0)
                {
                    if (GetAttackRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                        Frame = 1;
                }
                else if (Frame < 7)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 4 || Frame == 7)
                            Game1.playSoundCue("blank004", Position);

                        // Setting SecondTimer to 1 makes the loop back to frame 4 happen once.
                        if (Frame == 6 && SecondTimer == 0)
                        {
                            Frame = 4;
                            SecondTimer = 1;
                        }
                        // Frame 7 only plays its cue on the step it is reached. It then jumps to
                        // frame 8 with Timer at -500, so the first hop frame holds for about 580
                        // ms.
                        if (Frame > 6)
                        {
                            Frame = 8;
                            Timer = -500;
                        }
                    }
                }
                else
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // Frame 9 is the take-off: speed 6 toward the player, an upward 4, a cue,
                        // and five dust puffs within 20 by 16 units drifting against the jump.
                        if (Frame == 9)
                        {
                            Velocity = GetVelocityToPlayer(6);
                            Velocity.Y = 4;
                            Game1.playSoundCue("blank155", Position);
                            for (int i = 0; i < 5; i++)
                            {
                                Game1.RandomFloat(80, 120, 100f);
                                int x = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                                int z = Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16);
                                Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80)), new Vector3(2, 0, 2), Color.White, 0, -12));
                            }
                        }
                        // After frame 11 the hop restarts at frame 8 after a random wait of
                        // roughly 80 to 280 ms. Every fourth hop instead resets counter and waits
                        // about 1080 ms.
                        if (Frame > 11)
                        {
                            Frame = 8;
                            counter++;
                            Timer = Game1.RandomNumber.Next(-200, 0);
                            if (counter > 3)
                            {
                                counter = 0;
                                Timer = -1000;
                            }
                        }
                    }
                }
            }
            // Gravity is 0.4 per frame, down to about -8; on landing below 0, a cue plays only if
            // it was falling faster than 2.
            if (Velocity.Y > -8)
                Velocity.Y -= 0.4f;
            Position.Y += Velocity.Y;
            if (Position.Y < 0)
            {
                if (Velocity.Y < -2)
                    Game1.playSoundCue("blank173", Position);
                Position.Y = 0;
                Velocity.Y = 0;
            }
            VelocityToZero(0.2f);
            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
            // The shadow comes from column 12 of row 0 at 30% alpha, drawn at ground Z and a fixed
            // depth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 12 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 5 + Zdepth);
        }

        /// <summary>
        /// Interrupts any hop by setting frame 8, the 500 ms pause and zero velocity before the
        /// base handling runs, so anything the base assigns afterwards stands.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            Frame = 8;
            Timer = -500;
            Velocity = Vector3.Zero;
            base.DamageMe(otherPosition, damage, force);
        }
        /// <summary>
        /// Contact with the player resets the hop in the same way as damage.
        /// </summary>
        public override void CollisionPlayer()
        {
            Frame = 8;
            Timer = -500;
            Velocity = Vector3.Zero;
            base.CollisionPlayer();
        }
    }
}
