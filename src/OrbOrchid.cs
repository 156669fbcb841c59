/*
 * An enemy orb that can grow in place, launch at the player, then fly straight until it hits a
 * solid tile, the player or a stop, after which it plays a two-phase death. The constructor's
 * tween chain decides when it starts moving. While the orb is live, Update advances that chain
 * along with the animation and movement. Die plays the burst effects once and clears the private
 * alive flag; from then on Update fades and swells the sprite until it clears the base Alive flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class OrbOrchid : Projectile
    {
        bool players = false;
        /// <summary>
        /// Separate from the base Alive: false means dying, and the orb is still updated and drawn
        /// while it fades out.
        /// </summary>
        bool alive = true;

        public OrbOrchid(Vector3 position, float startScale = 4, float endScale = 4)
        {
            Size = new Point(8, 8);
            Position = position;
            Scale = startScale;
            Alpha = 1f;
            Game1.makeRadialLight(Position, Color.White, 20, 0.5f, 0.0f, 0.1f);
            Game1.makeRadialLight(Position, Color.White, 20, 0.5f, 0.15f, 0.1f);
            Game1.makeRadialLight(Position, Color.White, 20, 0.5f, 0.3f, 0.1f);
            // With equal scales no tween is built, so this constructor never assigns Velocity.
            if (startScale != endScale)
            {
                // Growth takes 0.5 s, followed by a 0.2 s pause. After the pause, Velocity is
                // aimed at the player at speed 9 while a repeating 0.3 s timer spawns light orbs
                // as each run begins.
                tweener.Tween(this, new { Scale = endScale }, 0.5f).Ease(Ease.SineInOut).OnComplete(delegate
                {
                    tweener.Timer(0.2f).OnComplete(delegate
                    {
                        tweener.Timer(0.3f).OnBegin(delegate
                        {
                            Game1.makeLightOrb(Position, 4, 0.5f, 0.0f, 4);
                        }).Repeat(3);
                        Velocity = GetVelocityToPlayer(9f);
                    });
                });
            }
        }

        public override void Update(GameTime gameTime)
        {

            // Dying phase: each update drops Alpha by 0.05 from the 0.5 set in Die, so after about
            // ten updates it falls under 0.01 and the projectile is marked dead. Scale grows by
            // about 5 over the same span.
            if (!alive)
            {
                Alpha -= 0.05f;
                Scale += 0.5f;
                if (Alpha < 0.01f)
                {
                    Alive = false;
                }
            }
            else
            {
                // Tweens only advance while alive, so no part of the launch sequence can fire
                // during the fade.
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // ANIMATE
                if (Timer > 80)
                {
                    // Once more than 80 ms has accumulated, the orb advances one of six frames, 0
                    // to 5, wrapping back to 0.
                    Frame++;
                    Timer = 0;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }



                // Movement is a fixed step per update, not scaled by elapsed time or TimeDelta;
                // once Stopped, Z no longer changes.
                Position.X += Velocity.X;
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z;
                }


                // There are 64 world units per tile, so X 130 gives tileX 2. The range test
                // excludes border tiles, so only interior cells holding 1 in the Z,X-indexed grid
                // destroy the orb.
                int tileX = (int)Position.X / 64;
                int tileZ = (int)Position.Z / 64;

                if (tileX > 0 && tileZ > 0 && tileX < Game1.CurrentLevel.Width - 1 && tileZ < Game1.CurrentLevel.Height - 1)
                {
                    if (Game1.CurrentLevel.Grid_Collision[tileZ, tileX] == 1)
                    {
                        Die();
                    }
                }

                // A motionless orb, such as one still growing, neither sheds dust nor hurts the
                // player.
                if (Velocity != Vector3.Zero)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.Particles.Add(new P_Dust(new Vector3(Position.X + Game1.RandomNumber.Next(-28, 28), Position.Y, Position.Z + Game1.RandomNumber.Next(-28, 28)), new Vector3(Game1.RandomFloat(-200, 200, 100f), Game1.RandomFloat(20, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(2, 0, 2), new Color(173, 231, 255), 1, 0));
                    }

                    Rectangle r2 = Game1.player.GetRectangle();
                    Rectangle r3 = GetRectangle();

                    if (r2.Intersects(r3))
                    {
                        Die();
                        // Position minus Velocity is the orb's position one step earlier, which is
                        // passed as the hit source.
                        Game1.player.DamageMe(Position - Velocity, 1, 8f);
                    }
                }

                if (Stopped == true)
                {
                    Die();
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // The sprite is lifted on screen by Y. The second draw's fixed column 862 equals frame
            // 2's column (784 + 2 * 39), drawn at 10% on the ground while alive.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(784 + Frame * 39, 503 + Row * 39, 39, 39), Color.White * Alpha, Rotation, new Vector2(20), Scale, Se, Position.Z + 200f + Zdepth);
            if (alive)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(862, 503 + Row * 39, 39, 39), Color.White * 0.1f, Rotation, new Vector2(20), Scale, Se, 5f + Zdepth);
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (alive)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(784 + Frame * 39, 503 + Row * 39, 39, 39), Color.White * 0.55f, Rotation, new Vector2(20), Scale, Se, 1f);
            }
        }

        public override void Die()
        {
            // The alive guard makes the shake, sound and particle bursts happen once, even if Die
            // is called again during the fade.
            if (alive)
            {
                Game1.Camera.Shake(8);
                Game1.makeRadialLight(Position, Color.White, 20, 0.5f, 0f, 0.1f);

                tweener.CancelAndComplete();
                Game1.makeLightOrb(Position, 20, 1f, 0.0f, 4);
                Game1.makeLightOrb(Position, 20, 1f, 0.0f, 4);
                Game1.playSoundCue("blank088");
                Game1.makeParticleExplosion(Position, new Color(173, 231, 255), 20, 8);
                Game1.makeParticleExplosion_Circle(Position, new Color(173, 231, 255), 20, 8);
                // 0.5 is where the fade counted down in Update begins; Alive stays true until that
                // fade ends.
                Alpha = 0.5f;
                alive = false;
            }
        }
    }
}
