/*
 * A thrown spear that arcs down under gravity, sticks where it lands or is stopped, then fades
 * out. The constructor orients it from its launch direction. Update applies gravity, tilt,
 * landing, drag and wall collision, and damages a player who is not rolling. Landing and Stop both
 * zero the velocity and set Stopped, after which Update only lowers Alpha until the off-level or
 * faded test marks the spear dead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PigsSpear : Projectile
    {
        /// <summary>
        /// Angle of the ground shadow, fixed at launch so the shadow does not tilt as the spear
        /// arcs.
        /// </summary>
        float shadowRot;

        public PigsSpear(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            Position = position;
            Velocity = velocity;
            Game1.playSoundCue("bow_shoot");
            // X decides facing before Z is checked; an upward or zero launch velocity leaves
            // Rotation as it was.
            if (velocity.X > 0)
            {
                Rotation = MathHelper.PiOver2;
            }
            else if (velocity.X < 0)
            {
                Rotation = -MathHelper.PiOver2;
            }
            else if (velocity.Z > 0)
            {
                Rotation = MathHelper.Pi;
            }
            shadowRot = Rotation;
        }

        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                // A stuck spear fades by 0.02 per update; starting from 1, Alpha drops below 0
                // after about 50 updates and the check at the end removes it.
                Alpha -= 0.02f;
            }
            else
            {
                // Gravity lowers the Y speed by 0.15 per update, bottoming out at about -6. The
                // speed change itself is not scaled by TimeDelta, but the height change is.
                if (Velocity.Y > -6)
                {
                    Velocity.Y -= 0.15f;
                }
                Position.Y += Velocity.Y * Game1.TimeDelta;
                // Only sideways throws tilt while falling, rotating one way for leftward travel
                // and the other way for rightward travel.
                if (Velocity.Y < 0 && Velocity.Z == 0)
                {
                    if (Velocity.X < 0)
                    {
                        Rotation -= 0.015f * Game1.TimeDelta;
                    }
                    else
                    {
                        Rotation += 0.015f * Game1.TimeDelta;
                    }
                }

                // Height 8 counts as the ground. The spear is clamped there and switched to the
                // stuck frame; a sideways throw is also set to a fixed three-quarter-turn angle
                // before its velocity is cleared.
                if (Position.Y < 8)
                {
                    Position.Y = 8;
                    Frame = 1;
                    if (Velocity.Z == 0)
                    {
                        if (Velocity.X < 0)
                        {
                            Rotation = -MathHelper.Pi * 0.75f;
                        }
                        else
                        {
                            Rotation = MathHelper.Pi * 0.75f;
                        }
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.RandomFloat(80, 120, 100f);
                        Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28), 0, Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16)), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80f), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80f)), new Vector3(2, 0, 2), Color.White, 0, -12));
                    }
                    Velocity = Vector3.Zero;
                    Stopped = true;
                }
                // The base VelocityToZero runs on every in-flight update; on the landing update,
                // the movement and player check still run once with zero velocity.
                VelocityToZero(0.02f);
                Position.X += Velocity.X * Game1.TimeDelta;
                CollisionX();

                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    CollisionZ();
                }
                Rectangle r2 = Game1.player.GetRectangle();
                Rectangle r3 = GetRectangle();
                // A rolling player passes through unhurt; a hit deals 4 damage with knockback 8
                // from the previous step's position.
                if (r2.Intersects(r3) && !Game1.player.Rolling)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.RandomFloat(80, 120, 100f);
                        Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28), 0, Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16)), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80f), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80f)), new Vector3(2, 0, 2), Color.White, 0, -12));
                    }
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 4, 8f);
                }
            }
            // Leaving the level bounds (64 units per tile) or fading below zero Alpha ends the
            // spear, whether it is stuck or not.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame 0 is the flying sprite and frame 1, 8 px to the right, is the stuck one. The
            // shadow is drawn at ground level using the launch angle.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(608 + Frame * 8, 240, 8, 32), Color.White * Alpha, Rotation, new Vector2(4, 8), 4f, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(608 + Frame * 8, 240, 8, 32), Color.Black * 0.3f, shadowRot, new Vector2(4, 8), 4f, Se, 6f + Zdepth);
        }

        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
            }
        }

        public override void Stop()
        {
            // The spear is pushed two steps further along its path before stopping, so it ends a
            // little past the point where it was stopped.
            Position += Velocity * 2;
            for (int i = 0; i < 5; i++)
            {
                Game1.RandomFloat(80, 120, 100f);
                Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28), 0, Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16)), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80f), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80f)), new Vector3(2, 0, 2), Color.White, 0, -12));
            }
            Frame = 1;
            Velocity = Vector3.Zero;
            Stopped = true;
        }
    }
}
