/*
 * Purple homing orb that steers toward the player on every update after a 30-update wait and
 * leaves a trail of purple fire. It keeps the height the caller gives it and sinks 2 units per
 * update down to 24. Update advances the alpha pulse, turns the heading a bounded step toward the
 * player, moves, checks the player and the bounds, and records a 25-entry position history. Both
 * the particle trail and the trailing sprites in Draw and Draw_Lights read that history. Die,
 * guarded by Alive, plays a positional sound and spawns light orbs, dust and an expanding circle.
 */
using BlossomTales2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace BlossomTales2
{
    public class Crocus_HomingOrb : Projectile
    {
        /// <summary>
        /// Newest-first positions capped at 25 entries; index n is where the orb was n updates ago.
        /// </summary>
        List<Vector3> oldPositions = new List<Vector3>();

        public float rotation = 90;
        float desiredRotation = 90;
        /// <summary>
        /// The constructor overwrites this default with its velpower argument.
        /// </summary>
        float velocityPower = 3;
        /// <summary>
        /// Turn rate in degrees per update. It falls by 0.005 each update until it reaches about
        /// 0.1, roughly 240 updates from 1.3, after which homing barely turns.
        /// </summary>
        float rotationPower = 1.3f;

        /// <summary>
        /// Steering begins once this has counted down to 0, after 30 updates, and never ends after
        /// that.
        /// </summary>
        int waitTimer = 30;

        public Crocus_HomingOrb(Vector3 position, float rot, float velpower)
        {
            Size = new Point(8, 8);
            Position = position;
            rotation = rot;
            desiredRotation = rot;
            velocityPower = velpower;

            // Alpha goes toward 5 and back every 0.1 s for the orb's whole life.
            tweener.Tween(this, new { Alpha = 5f }, .1f, 0).Repeat().Reflect();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Stopped == true)
            {
                Die();
            }
            else
            {
                waitTimer--;

                if (waitTimer < 1)
                {
                    // Heading to the player, built from the negated X offset and the Z offset.
                    // Example: a player 100 units further along X at the same Z gives 90 degrees.
                    desiredRotation = (float)Math.Atan2(((int)Position.X - (int)Game1.player.Position.X) * -1, (int)Position.Z - (int)Game1.player.Position.Z);
                    desiredRotation = MathHelper.ToDegrees(desiredRotation);
                    if (desiredRotation < 0)
                    {
                        desiredRotation += 360;
                    }

                    float currentRot = rotation;
                    // Snaps when within 3 degrees; otherwise steps by rotationPower the shorter
                    // way. For example, current 300 and desired 5 differ by 295, so rotation rises
                    // to 301.3 and keeps rising past 360 toward 5. Gaps of 178..182 hold steady.
                    if (desiredRotation - currentRot < 3 && desiredRotation - currentRot > -3)
                    {
                        rotation = desiredRotation;
                    }
                    else if (desiredRotation > currentRot)
                    {
                        if (desiredRotation - currentRot < 178)
                            rotation += rotationPower;
                        else if (desiredRotation - currentRot > 182)
                            rotation -= rotationPower;
                    }
                    else if (currentRot - desiredRotation < 178)
                    {
                        rotation -= rotationPower;
                    }
                    else if (currentRot - desiredRotation > 182)
                    {
                        rotation += rotationPower;
                    }

                    // Wrapping after each step keeps rotation in the same 0..360 range as
                    // desiredRotation, so the gap tests above stay valid.
                    if (rotation > 360)
                        rotation -= 360;
                    if (rotation < 0)
                        rotation += 360;
                }

                if (rotationPower > .1f)
                {
                    rotationPower -= .005f;
                }

                // Movement ignores elapsed time: each update moves velocityPower units along the
                // heading on the ground plane.
                Vector2 vel = (AngleToVector(MathHelper.ToRadians(rotation)) * velocityPower);
                Position += new Vector3(vel.X, 0, vel.Y);
            }

            // Height sinks even while stopped, and can end up to 2 units below 24 when it starts
            // from an odd value.
            if (Position.Y > 24)
                Position.Y -= 2;
            PlayerCollision();

            // Going out of bounds only clears Alive, so no death effects play.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0) { Alive = false; }
            // Alpha below zero runs the full Die.
            if (Alpha < 0.0f) Die();

            oldPositions.Insert(0, Position);
            if (oldPositions.Count > 25)
                oldPositions.RemoveAt(25);

            // Once the history holds 23 entries, three purple fire particles spawn each update: at
            // the orb and at where it was 11 and 22 updates ago.
            if (oldPositions.Count > 22)
            {
                Game1.Particles.Add(new P_FirePurple(Position,
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));

                Game1.Particles.Add(new P_FirePurple(oldPositions[11],
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));

                Game1.Particles.Add(new P_FirePurple(oldPositions[22],
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Head sprite plus two trail copies from 12 and 23 updates ago, each taken from its
            // own atlas cell; screen Y is Z minus height.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1024, 912, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, Position.Z + 1);

            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z - (int)oldPositions[12].Y), new Rectangle(1072, 912, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[12].Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z - (int)oldPositions[23].Y), new Rectangle(1120, 912, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[23].Z + 1);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // A raised glow plus two stacked ground glows at Z only, each at 30 percent white and
            // scale plus 2. The raised trail glows use the head's depth, while the ground trail
            // glows use their own.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1024, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1024, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1024, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);

            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z - (int)oldPositions[12].Y), new Rectangle(1072, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z - (int)oldPositions[23].Y), new Rectangle(1120, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z), new Rectangle(1072, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[12].Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z), new Rectangle(1120, 864, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[23].Z + 1);
        }

        public override void Die()
        {
            // The guard limits the effects to one run, even though Update calls Die on every
            // update while Stopped.
            if (Alive == true)
            {
                Game1.makeLightOrb(Position, 15, 0.2f, 0, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, 0.1f, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, 0.2f, 4);
                Game1.playSoundCue("blank088", Position);
                Alive = false;

                for (int i = 0; i < 20; i++)
                {
                    // Dust spreads over 40 units in X and 2..7 units ahead in Z. rand_point is 1
                    // or 2 because Next excludes its upper bound.
                    int rand_x = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int rand_z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int rand_point = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(rand_x, Game1.RandomNumber.Next(20, 40), rand_z),
                                new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)),
                                new Vector3(rand_point, 0, rand_point), new Color(255, 0, 219), 1, 0));
                }

                Game1.Particles.Add(new LightCircle_Expanding(Position));
            }
        }
    }
}
