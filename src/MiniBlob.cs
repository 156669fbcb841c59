/*
 * A small blob enemy that idles, then hops toward the player in bursts. Frame doubles as its
 * state: frames 0 and 1 are the idle loop, during which AttackTimer builds until it passes
 * randomTime and sets Frame to 2, and frames 2 to 7 are a hop that launches on frame 3 and reaches
 * frame 6 only through the landing check. bouncingCounter ends a burst after its third landing.
 * Physics are scaled by Game1.TimeDelta, and the shadow's size and opacity are recomputed from
 * height each Update for Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class MiniBlob : Enemy
    {
        /// <summary>
        /// Idle time in ms needed before the next burst: 2000 to 3999 at first, then 1000 to 2999.
        /// </summary>
        int randomTime;
        /// <summary>
        /// Landings in the current burst; reset when the third ends it.
        /// </summary>
        int bouncingCounter;
        float shadowScale;
        float shadowAlpha;

        public MiniBlob(Vector3 position)
        {
            Name = "MiniBlob";

            Position = position;

            StartPosition = position;

            Size = new Vector3(14, 16, 6);
            Health = 3;
            // Starting at Frame 6 puts the blob at the end of a landing. The first step to 7
            // counts one landing, so the blob begins with two hops before it idles.
            Frame = 6;
            Row = 0;

            randomTime = Game1.RandomNumber.Next(2000, 4000);
            // A random start of 0 to 999 ms keeps blobs from bursting in unison.
            AttackTimer = Game1.RandomNumber.Next(1000);

            if (Game1.USE_TAOS == true)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Calls bounce before the shared damage handling.
            bounce(4.5f, 0.12f, 1);
            base.DamageMe(otherPosition, damage, force);
        }

        public override void Update(GameTime gameTime)
        {
            if (Frame > 1)
            {



                Timer += gameTime.ElapsedGameTime.Milliseconds;

                // Hop frames advance every 80 ms.
                if (Timer > 80)
                {
                    Timer = 0;

                    Frame++;

                    // Rising holds the animation at frame 4 and falling above ground holds it at
                    // 5, so the air frames last as long as the jump.
                    if (Velocity.Y > 0.0f && Frame > 4)
                    {
                        Frame = 4;
                    }

                    if (Velocity.Y < 0.0f && Position.Y > 0 && Frame > 5)
                    {
                        Frame = 5;
                    }

                    // Frame 3 is the launch: 5 toward the player on X and Z and 7 upward, with
                    // bounce and jump called alongside.
                    if (Frame == 3)
                    {
                        bounce(4.5f, 0.2f, 1);

                        float r = GetRotationToPlayer();
                        Vector2 vel = AngleToVector(r) * 5f;

                        Velocity = new Vector3(vel.X, 7f, vel.Y);

                        jump(Game1.RandomNumber.Next(64, 96), 0.2f);
                    }

                    // Frame 7 ends a hop. bouncingCounter values 1 and 2 restart at frame 2 with
                    // Timer at -100, so the next frame waits 180 ms. The third landing sends the
                    // blob to idle frame 1.
                    if (Frame > 6)
                    {
                        bouncingCounter++;

                        if (bouncingCounter > 2)
                        {
                            Frame = 1;
                            bouncingCounter = 0;
                        }
                        else
                        {
                            Frame = 2;
                            Timer = -100;
                        }
                    }
                }
            }
            else
            {
                // Idle toggles frames 0 and 1 every 100 ms.
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                if (Timer > 100)
                {
                    Timer = 0;

                    Frame++;

                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }
            }

            // Only idle time counts toward the next burst.
            if (Frame < 2)
            {
                AttackTimer += gameTime.ElapsedGameTime.Milliseconds;
            }

            // Passing randomTime starts a burst at frame 2 and picks the next wait.
            if (AttackTimer > randomTime)
            {
                AttackTimer = 0;

                randomTime = Game1.RandomNumber.Next(1000, 3000);

                Frame = 2;
            }

            // Friction of 0.1 per frame, scaled by TimeDelta, with anything inside ±0.5 snapped to
            // 0. Knockback decays at 0.25 with the same snap.
            if (Velocity.Z > 0.0f)
            {
                Velocity.Z -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0.0f)
            {
                Velocity.Z += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z > -0.5f && Velocity.Z < 0.5f)
            {
                Velocity.Z = 0.0f;
            }


            if (Velocity.X > 0.0f)
            {
                Velocity.X -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X < 0.0f)
            {
                Velocity.X += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X > -0.5f && Velocity.X < 0.5f)
            {
                Velocity.X = 0.0f;
            }

            if (DamageVelocity.X > 0.0f)
            {
                DamageVelocity.X -= 0.25f * Game1.TimeDelta;
            }
            if (DamageVelocity.X < 0.0f)
            {
                DamageVelocity.X += 0.25f * Game1.TimeDelta;
            }
            if (DamageVelocity.Z > 0.0f)
            {
                DamageVelocity.Z -= 0.25f * Game1.TimeDelta;
            }
            if (DamageVelocity.Z < 0.0f)
            {
                DamageVelocity.Z += 0.25f * Game1.TimeDelta;
            }

            if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f)
            {
                DamageVelocity.Z = 0.0f;
            }
            if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f)
            {
                DamageVelocity.X = 0.0f;
            }

            // Each axis is moved, then collided, before the next.
            Position.X += Velocity.X * Game1.TimeDelta;

            Position.X += DamageVelocity.X * Game1.TimeDelta;

            CollisionX();

            Position.Z += Velocity.Z * Game1.TimeDelta;

            Position.Z += DamageVelocity.Z * Game1.TimeDelta;

            CollisionZ();

            // Gravity is capped at a fall speed of -10.
            if (Velocity.Y > -10)
            {
                Velocity.Y -= 0.5f * Game1.TimeDelta;
            }

            Position.Y += Velocity.Y * Game1.TimeDelta;

            Position.Y += DamageVelocity.Y * Game1.TimeDelta;

            if (Position.Y < 0)
            {
                // Touching ground while holding frame 5 moves to 6 and resets Timer, so the
                // landing frames play in full.
                if (Frame == 5)
                {
                    Frame = 6;
                    Timer = 0;
                }

                Position.Y = 0;
                Velocity = Vector3.Zero;
                DamageVelocity.Y = 0;
            }

            this.DamageHeight = 0;

            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (
                    (DamageTimer > 0 && DamageTimer < 80) ||
                    (DamageTimer > 160 && DamageTimer < 240) ||
                    (DamageTimer > 320 && DamageTimer < 400) ||
                    (DamageTimer > 480 && DamageTimer < 561)
                    )
                {
                    // The flicker row sits 168 pixels below the normal row.
                    this.DamageHeight = 24 * 7;
                }

                // Pinned at 800 during a hit, so afterwards the next burst needs randomTime minus
                // 800 ms of idle, e.g. 1200 ms for a randomTime of 2000.
                AttackTimer = 800;

            }

            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Health < 1)
            {
                Die();
            }

            // The shadow fades and shrinks with height: alpha 0.3 and scale 4 on the ground, 0.12
            // and 3 at height 90.
            shadowAlpha = 0.3f - Position.Y / 500f;
            shadowScale = 4 - Position.Y / 90f;
            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite rises by only a third of the height, using integer division after the
            // cast, so a height of 30 lifts it 10 pixels. Row picks a 28-pixel row.
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y/3),
                new Rectangle(
                    TextureOffset.X + (Frame  * 24) // frame
                    , TextureOffset.Y + this.DamageHeight + (Row * 28)
                    , 24, 28),
                Color.White,
                0f,
                new Vector2(12, 25),
                Scale,
                Se, Position.Z); 

            // Shadow...

            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(800, 64, 16, 16),
                Color.White * shadowAlpha,
                0f,
                new Vector2(8, 13),
                shadowScale,
                Se, 5.78f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float yPos = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            // Align with grid if it's set.

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                yPos = yPos / 64 * 64;
            }

            yPos = yPos / 4 * 4;

            // The preview uses the current Frame and Row, with layer depth from camera center Y
            // minus 360 plus mouse Y.
            spriteBatch.Draw(Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(
                    TextureOffset.X + (Frame * 24) // frame
                    , TextureOffset.Y + Row * 28
                    , 24, 28),
                Color.White,
                0f,
                new Vector2(12, 25),
                Scale,
                Se, yPos);
        }
    }


}
