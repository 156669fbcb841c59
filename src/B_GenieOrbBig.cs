/*
 * A large orb that may first grow or shrink, then slides outward with decaying speed. It bursts
 * when it slows below a threshold, hits a wall tile, is stopped or touches the player, and any
 * burst not caused by the player splits it into four smaller Orb projectiles. The private alive
 * flag marks the burst; after it, Update only fades and swells the sprite until the inherited
 * Alive is cleared. running gates the speed decay and the slow-speed burst, so slowness cannot
 * burst the orb before its launch velocity is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class B_GenieOrbBig : Projectile
    {
        bool players = false;
        bool running = false;
        /// <summary>
        /// Cleared by Die. Alive stays true until the fade-out finishes, so the orb keeps drawing
        /// during it.
        /// </summary>
        bool alive = true;
        /// <summary>
        /// Decides whether Die spawns the four split orbs; it is cleared only when the burst comes
        /// from hitting the player.
        /// </summary>
        bool bigdie = true;
        public B_GenieOrbBig(Vector3 position, Vector3 vel, float startScale = 4f, float endScale = 4f)
        {
            Size = new Point(8, 8);
            this.Position = position;
            this.Scale = startScale;
            this.Alpha = 1f;
            // Velocity stays zero until the scale tween ends plus 0.2 s. With equal scales it is
            // set at once.
            if (startScale != endScale)
            {
                tweener.Tween(this, new { Scale = endScale }, 0.5f, 0f).Ease(Ease.SineInOut).OnComplete(delegate
                    {
                        tweener.Timer(0.2f, 0f).OnComplete(delegate
                        {
                            this.Velocity = vel;
                            this.running = true;
                        });
                    });
            }
            else
            {
                this.Velocity = vel;
                this.running = true;
            }
        }
        public override void Update(GameTime gameTime)
        {
            if (!alive)
            {
                // Die leaves Alpha at 0.5, so about 10 updates of -0.05 fade it out while Scale
                // grows by roughly 5.
                Alpha -= 0.05f;
                Scale += 0.5f;
                if (Alpha < 0.01f)
                {
                    Alive = false;
                }
            }
            else
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80f)
                {
                    Frame++;
                    Timer = 0f;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }
                // Movement and the 0.975 decay happen once per update and are not scaled by
                // TimeDelta.
                this.Position.X += this.Velocity.X;
                this.Position.Z += this.Velocity.Z;

                if (running)
                {
                    this.Velocity *= 0.975f;
                }

                // Slow-speed burst: a speed of 7 on one axis falls below 0.9 after 82 updates,
                // since 7 × 0.975^82 ≈ 0.88.
                if (this.Velocity.X < 0.9f && this.Velocity.X > -0.9f && this.Velocity.Z < 0.9f && this.Velocity.Z > -0.9f)
                {
                    if (running)
                    {
                        Die();
                    }
                }

                // Tile coordinates use 64-pixel cells. Cells on the level's border rows and
                // columns, and cells outside the level, are not checked.
                int xx = (int)this.Position.X / 64;
                int yy = (int)this.Position.Z / 64;
                if (xx > 0 && yy > 0 && xx < Game1.CurrentLevel.Width - 1 && yy < Game1.CurrentLevel.Height - 1)
                {
                    if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 1)
                    {
                        Die();
                    }
                }
                // Dust and player contact run only while the orb is moving, so it cannot hit the
                // player during its scale tween.
                if (this.Velocity != Vector3.Zero)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.Particles.Add(new P_Dust(new Vector3(this.Position.X + Game1.RandomNumber.Next(-28, 28), this.Position.Y, this.Position.Z + Game1.RandomNumber.Next(-28, 28)), new Vector3((Game1.RandomFloat(-200, 200, 100f)), (Game1.RandomFloat(20, 200, 100f)), (Game1.RandomFloat(-100, 100, 100f))), new Vector3(2f, 0, 2), new Color(255, 125, 0), 1, 0));
                    }
                    Rectangle one = Game1.player.GetRectangle();

                    Rectangle two = GetRectangle();

                    if (one.Intersects(two))
                    {
                        Player.Animations a = Game1.player.CurrentAnimation;
                        bigdie = false;
                        this.Die();
                        Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
                    }
                }

                // Stopped is checked last, after this update's movement, dust and player test.
                if (Stopped)
                {
                    Die();
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(784 + (Frame * (39)), 464 + (Row * 39), 39, 39), Color.White * this.Alpha, this.Rotation, new Vector2(20), this.Scale, this.Se, this.Position.Z + 100f + this.Zdepth);

            // The shadow and the light are drawn only before the burst, while the body keeps
            // drawing during the fade.
            if (this.alive)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(862, 503 + (Row * (39)), 39, 39), Color.White * 0.1f, this.Rotation, new Vector2(20), this.Scale, this.Se, 5f + this.Zdepth);
            }
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (this.alive)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(784 + (Frame * (39)), 503 + (Row * (39)), 39, 39), Color.White * 0.55f, this.Rotation, new Vector2(20), this.Scale, this.Se, 1f);
            }
        }
        public override void Die()
        {
            if (this.alive)
            {
                tweener.CancelAndComplete();
                Game1.makeLightOrb(this.Position, 20, 1f, 0.0f, 4f);
                Game1.playSoundCue("blank088");
                Game1.makeParticleExplosion(this.Position, new Color(255, 125, 0), 20, 8, 0.5f);
                Game1.makeParticleExplosion_Circle(this.Position, new Color(255, 125, 0), 20, 8, 0.5f);
                this.Alpha = 0.5f;
                this.alive = false;

                if (bigdie == true)
                {
                    // Four Orb projectiles leave at 0, 90, 180 and 270 degrees, with speed 7 in
                    // the X–Z plane.
                    for(int i=0;i<4;i++){
                        Vector2 vec = AngleToVector(i * MathHelper.PiOver2) * 7f;
                        Game1.Projectiles.Add(new Orb(Position, new Vector3(vec.X, 0f, vec.Y), 0, true));
                    }
                }
            }
        }
    }
}
