/*
 * An invisible emitter that moves along a spiral around its start point and drops a P_WhiteSmoke
 * at each step. Every update it turns by rotationVelocity and changes its radius by
 * expandVelocity. Once the radius passes the maximum or falls below 1, the radius stays there and
 * Alpha fades. The emitter dies when Alpha falls below 0.1, and Draw is empty, so only the smoke
 * it spawns is seen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class SpinParticleControl : Particle
    {
        float rotation = 0;
        float rotationVelocity = 0.3f;
        float expandVelocity = 2f;
        float distanceAway = 10;
        int MaxDistanceAway = 100;
        /// <summary>
        /// This is the number of milliseconds between smoke spawns, not a frame rate. The timer is
        /// not scaled by Game1.TimeDelta.
        /// </summary>
        int particleFPS = 25;

        public SpinParticleControl(Vector3 position, float rotationA = 0, float rotationVelocityA = 0.3f, float expandVelocityA = 2f, float distanceAwayA = 10,
            int MaxDistanceAwayA = 100, int particleFPSA = 25)
        {
            Position = position;
            StartPosition = position;
            rotation = rotationA;
            rotationVelocity = rotationVelocityA;
            expandVelocity = expandVelocityA;
            distanceAway = distanceAwayA;
            MaxDistanceAway = MaxDistanceAwayA;
            particleFPS = particleFPSA;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            rotation += rotationVelocity;

            distanceAway += expandVelocity;
            // With the defaults, the radius grows from 10 by 2 per update and passes 100 after 46
            // updates. From then on every update costs 0.05 Alpha.
            if (distanceAway > MaxDistanceAway)
            {
                distanceAway = MaxDistanceAway + 1;
                Alpha -= 0.05f;
            }
            // A negative expandVelocity shrinks the spiral inward instead, and it ends in the same
            // way once the radius reaches 1.
            if (distanceAway < 1)
            {
                distanceAway = 1;
                Alpha -= 0.05f;
            }
            Vector2 dir2 = Game1.AngleToVector(rotation) * distanceAway;
            // Y stays 0 in the offset, so the spiral lies on the ground plane at the starting
            // height.
            Vector3 dir = new Vector3(dir2.X, 0, dir2.Y);


            Position = StartPosition + dir;

            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > particleFPS)
            {
                Timer = 0;
                Game1.Particles.Add(new P_WhiteSmoke(Position));
            }

            if (Alpha < 0.1f)
                Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

        }
    }
}
