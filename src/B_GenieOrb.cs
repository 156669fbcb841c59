/*
 * An orb projectile that travels from its spawn point either in a straight line or, for path type
 * 0, swaying from side to side across an advancing centre point with swings that widen over time.
 * Each Update moves it and records its ground position into a short history, which Draw uses for a
 * fading trail. It damages the player on overlap, and it is removed silently once it goes more
 * than 64 pixels outside the level. Die and Stop both end in a single burst of light, sound and
 * dust.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class B_GenieOrb : Projectile
    {
        /// <summary>
        /// The signed sideways offset from the centre line. Its limit, maxDistanceAway, grows by
        /// 0.4 each update.
        /// </summary>
        float distanceAway = 0;
        float maxDistanceAway = 32f;
        int ignoreCollision = 5;
        float vdirection = 1;
        /// <summary>
        /// The sideways speed grows by 0.2 per update while below 6 and drops back to 1 at each
        /// turn, so each swing starts slowly.
        /// </summary>
        float dvel = 0;
        /// <summary>
        /// The centre point, which moves with Velocity; Position is this point plus the sideways
        /// offset.
        /// </summary>
        Vector3 ogPosition = Vector3.Zero;
        /// <summary>
        /// Velocity's ground direction turned a quarter turn, which is the axis the sway runs
        /// along.
        /// </summary>
        Vector2 rotVel = Vector2.Zero;
        /// <summary>
        /// Holds ground positions with the newest first, keeping at most 21; Draw reads entries 4,
        /// 8, 12 and 16.
        /// </summary>
        List<Vector2> oldPositions = new List<Vector2>();
        int pathType = 0;
        public B_GenieOrb(Vector3 position, Vector3 velocity, int pathtype = 0)
        {
            Size = new Point(8, 8);
            position.Y = 20;
            this.Position = position;
            ogPosition = position;
            this.Velocity = velocity;
            // The X and Z parts serve as the 2D direction, so rotVel.Y is applied to Z further
            // down.
            float a = VectorToAngle(new Vector2(velocity.X, velocity.Z));
            a -= MathHelper.PiOver2;
            rotVel = AngleToVector(a);
            this.pathType = pathtype;
            tweener.Tween(this, new { IgnoreCollision = 5 }, 0.1f, 0f).Repeat(-1).Reflect();
        }
        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (Stopped)
            {
                Die();
            }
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

            if (pathType == 0)
            {
                ogPosition.X += Velocity.X * Game1.TimeDelta;
                ogPosition.Z += Velocity.Z * Game1.TimeDelta;

                maxDistanceAway += 0.4f;
                if (dvel < 6f)
                    dvel += 0.2f;


                // vdirection picks the swing side. On the first outward swing, dvel grows 0.2, 0.4
                // and so on, carrying distanceAway to 42 by update 20. That is past the limit of
                // 40.4 on update 21, so the direction flips there.
                if (vdirection > 0f)
                {
                    if (distanceAway < maxDistanceAway)
                    {
                        distanceAway += dvel;
                    }
                    else
                    {
                        vdirection *= -1f;
                        dvel = 1f;
                    }
                }
                else
                {
                    if (distanceAway > (-maxDistanceAway))
                    {
                        distanceAway -= dvel;
                    }
                    else
                    {
                        vdirection *= -1f;
                        dvel = 1f;
                    }
                }



                // The offset from the centre is not scaled by TimeDelta, so the sway width is the
                // same at any game speed.
                Position.X = ogPosition.X + (rotVel.X * distanceAway);
                Position.Z = ogPosition.Z + (rotVel.Y * distanceAway);
            }
            else
            {
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;
            }


            oldPositions.Insert(0, new Vector2(Position.X, Position.Z));
            if (oldPositions.Count > 21)
            {
                oldPositions.RemoveAt(21);
            }


            Rectangle one = Game1.player.GetRectangle();

            Rectangle two = GetRectangle();

            if (one.Intersects(two))
            {
                this.Die();
                Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
            }

            // Removal uses a margin of 64 pixels beyond the level, whose size is given in tiles of
            // 64 pixels; no burst is shown then.
            if (Position.X > (Game1.CurrentLevel.Width * 64) + 64 || Position.X < -64 || Position.Z > (Game1.CurrentLevel.Height * 64) + 64 || Position.Z < -64 || Alpha < 0f)
            {
                Alive = false;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + (Frame * 29), 447, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), Scale, Se, Position.Z + 16.62f);
            // The trail draws history entries 4, 8, 12 and 16 at alpha 0.4, 0.3, 0.2 and 0.1, each
            // one depth step further back. They use a fixed height of 20, the height set at spawn.
            for (int i = 4; i < 17; i += 4)
            {
                if (i < oldPositions.Count)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[i].X, (int)oldPositions[i].Y - 20), new Rectangle(320 + (Frame * 29), 447, 29, 29), Color.White * (0.5f - ((float)i / 40f)), Rotation, new Vector2(15), Scale, Se, Position.Z + 16.62f - (float)(i / 4));
                }
            }
        }
        public override void Stop()
        {
            Die();
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + (Frame * (29)), 447 + (Row * 29), 29, 29), Color.White * 0.3f, Rotation, new Vector2(15), Scale, Se, 0f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(320, 447 + (Row * 29), 29, 29), Color.White * 0.2f, Rotation, new Vector2(15), Scale, Se, 0f);
        }
        public override void Die()
        {
            if (Alive == true)
            {
                // Subtracting -32 on Z places the light 32 pixels lower on screen than the orb.
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2f, 0.0f, 4f);
                Game1.playSoundCue("blank156", Position);
                Alive = false;
                // Sixteen orange dust specks spread about 20 pixels to either side, at heights
                // from 20 to 39.
                for (int j = 0; j < 16; j++)
                {
                    int xx = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int yx = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int sz = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(xx, Game1.RandomNumber.Next(20, 40), yx), new Vector3((Game1.RandomFloat(-600, 600, 100f)), (Game1.RandomFloat(-600, 600, 100f)), (Game1.RandomFloat(-600, 600, 100f))), new Vector3(sz, 0, sz), new Color(255, 125, 0), 1, 0));
                }
                Game1.Particles.Add(new LightCircle_Expanding(Position));
            }
        }
    }
}
