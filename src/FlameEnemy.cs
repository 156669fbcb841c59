/*
 * A fire enemy that stays near its start point, pulses in size, sheds fire particles and hops
 * toward the player now and then. The constructor starts an endless reflected scale tween and
 * picks either an atlas offset or its own texture. Update advances that tween, the flame animation
 * and particles, the hop timer, friction, per-axis movement with height-gated collision, gravity
 * and the hit flicker, then calls Die once health drops below one. Die replaces the enemy with a
 * light orb and bursts of dust and fire. Draw_Lights adds a glow, and the two-argument Draw
 * renders a single preview frame at a given point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class FlameEnemy : Enemy
    {
       

        /// <summary>
        /// Health of 1 means one damaging hit empties it. AttackTimer starts at 500 to 1499 ms, and
        /// Update hops at over 2000, so the first hop comes after 501 to 1500 ms near the ground
        /// and flames placed together don't hop in step.
        /// </summary>
        public FlameEnemy(Vector3 position)
        {
            Name = "FlameEnemy";

            Position = position;

            StartPosition = position;

            Size = new Vector3(14, 16, 6);
            Health = 1;

            AttackTimer = Game1.RandomNumber.Next(500, 1500);

            // Tweens Scale toward 5 over 0.1 s with no delay, repeating forever and reflecting
            // each cycle so the sprite pulses; it only advances when Update calls tweener.Update.
            tweener.Tween(this, new 
                { Scale = 5f }, 0.1f, 0.0f).Repeat(-1).Reflect();
            Game1.playSoundCue("blank096");

            // With the atlas flag set, only TextureOffset is looked up, keyed by the name plus
            // ".png"; otherwise the enemy loads its own texture and leaves TextureOffset
            // untouched.
            if (Game1.USE_TAOS == true)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        /// <summary>
        /// Multiplies the sprite tint in Draw; at 1 the sprite is fully opaque.
        /// </summary>
        float alpha = 1f;

        /// <summary>
        /// Collisions with other enemies are only resolved while Position.Y is under 48, the same
        /// height gate Update uses for wall collision.
        /// </summary>
        public override void EnemyCollision(string xz, Enemy enem)
        {
            if (Position.Y < 48)
            {
                base.EnemyCollision(xz, enem);
            }
        }


        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            Timer += gameTime.ElapsedGameTime.Milliseconds;


            // Once Timer passes 25 ms, which is every second frame at about 16 ms per frame, the
            // flame frame steps and two fire particles spawn. Frame cycles 0 through 20, a 21-cell
            // strip. Next has exclusive upper bounds, so X offsets run -28 to 27 and heights 16 to
            // 47.
            if (Timer > 25)
            {
                Timer = 0;

                Frame++;

                if (Frame > 20)
                {
                    Frame = 0;
                }

                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                        new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));

                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                      new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));


            }

            // The hop timer only runs within 24 units of the ground, so airborne time doesn't
            // count toward the next hop.
            if (Position.Y < 24)
            {
                AttackTimer += gameTime.ElapsedGameTime.Milliseconds;


                if (AttackTimer > 2000)
                {
                    // Restarting at 0 to 999 means the next hop needs another 1001 to 2000 ms near
                    // the ground.
                    AttackTimer = Game1.RandomNumber.Next(1000);

                    float r = GetRotationToPlayer();
                    // The direction from AngleToVector is scaled by 5 for X and Z, with 7 upward.
                    Vector2 vel = AngleToVector(r) * 5f;

                    Velocity = new Vector3(vel.X, 7f, vel.Y);

                    Game1.playSoundCue("hop_9");
                }

            }


            // Friction removes 0.1 per frame from each horizontal component, unscaled by
            // TimeDelta, and anything inside ±0.5 snaps to 0. A hop at 5 falls to 0.5 after 45
            // frames and snaps to 0 on the next.
            if (Velocity.Z > 0.0f)
            {
                Velocity.Z -= 0.1f;
            }
            if (Velocity.Z < 0.0f)
            {
                Velocity.Z += 0.1f;
            }

            if (Velocity.X > 0.0f)
            {
                Velocity.X -= 0.1f;
            }
            if (Velocity.X < 0.0f)
            {
                Velocity.X += 0.1f;
            }

            if (Velocity.Z > -0.5f && Velocity.Z < 0.5f)
            {
                Velocity.Z = 0.0f;
            }
            if (Velocity.X > -0.5f && Velocity.X < 0.5f)
            {
                Velocity.X = 0.0f;
            }

            // Knockback decays faster, 0.25 per frame, with the same ±0.5 snap.
            if (DamageVelocity.X > 0.0f)
            {
                DamageVelocity.X -= 0.25f;
            }
            if (DamageVelocity.X < 0.0f)
            {
                DamageVelocity.X += 0.25f;
            }
            if (DamageVelocity.Z > 0.0f)
            {
                DamageVelocity.Z -= 0.25f;
            }
            if (DamageVelocity.Z < 0.0f)
            {
                DamageVelocity.Z += 0.25f;
            }

            if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f)
            {
                DamageVelocity.Z = 0.0f;
            }
            if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f)
            {
                DamageVelocity.X = 0.0f;
            }

            // X and Z are moved and collided separately, so blocking on one axis still lets the
            // flame slide along the other.
            Position.X += Velocity.X;

            Position.X += DamageVelocity.X;

            if (Position.Y < 48)
            {
                CollisionX();
            }

            Position.Z += Velocity.Z;

            Position.Z += DamageVelocity.Z;
            if (Position.Y < 48)
            {
                CollisionZ();
            }
            // Gravity subtracts 0.5 per frame until the fall speed reaches -16. From a hop's 7,
            // velocity reaches 0 after 14 frames at about 45.5 units up, still under the 48
            // collision gate.
            if (Velocity.Y > -16)
            {
                Velocity.Y -= 0.5f;
            }

            Position.Y += Velocity.Y;

            Position.Y += DamageVelocity.Y;

            // Touching ground clamps height and zeroes all velocity, ending any leftover
            // horizontal glide from the hop.
            if (Position.Y < 0)
            {
                Position.Y = 0;
                Velocity = Vector3.Zero;
                DamageVelocity.Y = 0;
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

            // DamageHeight is cleared every frame and set to 28, one 28-pixel row down, during
            // four 80 ms windows of the damage countdown, giving the hit flicker.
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
                    this.DamageHeight = 28;
                }

                // While the countdown runs the hop timer is pinned at 1000, so after a hit the
                // flame needs more than 1000 ms more near the ground before it hops.
                AttackTimer = 1000;

            }

            if (Health < 1)
            {
                Die();
            }

        }

        public override void Die()
        {
            // The light orb spawns 32 units above the flame and is scaled to a random 8 to 11.
            LightOrb orb = new LightOrb(Position + new Vector3(0, 32, 0));
            orb.scaleThis(Game1.RandomNumber.Next(8, 12), 0.5f, true, 0, 0);
            Game1.Particles.Add(orb);

            Alive = false;

            Game1.playSoundCue("blank096");

            // Twenty red-tinted dust particles scatter within 20 units on X and 2 to 7 units ahead
            // on Z.
            for (int i = 0; i < 20; ++i)
            {
                int xPos = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                int zPos = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                int xzAmount = Game1.RandomNumber.Next(1, 3);

                Game1.Particles.Add(new P_Dust(new Vector3(xPos, Game1.RandomNumber.Next(20, 40), zPos),
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(0, 600, 100),
                    Game1.RandomFloat(-100, 100, 100)), new Vector3(xzAmount, 0, xzAmount), new Color(255, 20, 3), 1, 0));
            }

            // Fifty fire particles reuse the spawn ranges of the flames made in Update.
            for (int i = 0; i < 50; ++i)
            {
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                        new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Height raises the sprite up the screen by Position.Y, and layer depth comes from
            // Position.Z. The source cell is 24x28, stepped by Frame across the strip and moved
            // down by DamageHeight.
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(
                    (int)TextureOffset.X + (Frame  * 24) // frame
                    , (int)TextureOffset.Y + this.DamageHeight
                    , 24, 28),
                Color.White * alpha,
                0f,
                new Vector2(12, 20),
                Scale,
                Se, Position.Z); 
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The glow is a fixed 32x29 region of the master tileset at half alpha and scale 6,
            // drawn 16 pixels above Position.Z whatever the hop height.
            spriteBatch.Draw(
                Game1.masterTileset,
                new Vector2((int)Position.X, (int)Position.Z - 16),
                new Rectangle(
                    864, 160, 32, 29
                    ),
                Color.White * 0.5f,
                0f,
                new Vector2(16, 15),
                6,
                Se, 0);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Layer depth for the preview is camera center Y minus 360 plus mouse Y; the drawn
            // frame is always the first cell.
            float yPos = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            // Align with grid if it's set.

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                yPos = yPos / 64 * 64;
            }

            yPos = yPos / 4 * 4;

            spriteBatch.Draw(Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(
                    TextureOffset.X
                    , TextureOffset.Y
                    , 24, 28),
                Color.White,
                0f,
                new Vector2(12, 20),
                Scale,
                SpriteEffects.None, yPos);
        }
    }


}
