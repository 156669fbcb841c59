/*
 * Fire orb projectile that starts raised, waits, then steers toward the player for a limited
 * window before flying straight. The constructor starts an alpha pulse and a repeating timer that
 * scatters fire particles. Each Update advances those tweens, turns the heading a bounded step
 * toward the player, moves along it, sinks toward height 24, checks the player and the level
 * bounds, and records a 25-entry position history. Draw and Draw_Lights read that history to
 * render two trailing copies, and Die sets off the explosion effects and ground fire.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace BlossomTales2
{
    public class Cactus_Orb : Projectile
    {
        /// <summary>
        /// Newest-first history with one entry per Update, capped at 25, so index 12 is where the
        /// orb was 12 updates ago; the trail sprites read indices 12 and 23.
        /// </summary>
        List<Vector3> oldPositions = new List<Vector3>();

        /// <summary>
        /// Heading in degrees, wrapped back into 0..360 in Update and converted to radians for
        /// movement.
        /// </summary>
        public float rotation = 90;
        float desiredRotation = 90;
        /// <summary>
        /// Distance moved per update; the constructor overwrites this default with its velpower
        /// argument.
        /// </summary>
        float velocityPower = 2;
        /// <summary>
        /// Degrees turned per steering update; it falls by 0.005 each update until it reaches about
        /// 0.1, which takes about 380 updates from 2, so turns get weaker the longer the orb lives.
        /// </summary>
        float rotationPower = 2;

        /// <summary>
        /// Counts down one per update: steering starts when it reaches 0 (after 30 updates) and
        /// ends once it passes -119, giving 120 steering updates.
        /// </summary>
        int waitTimer = 30;

        public Cactus_Orb(Vector3 position, float rot, float velpower)
        {
            Size = new Point(8, 8);
            Position = position;
            // Height is forced to 88 whatever the caller passed; Update lowers it by 2 per update
            // until it reaches 24, which takes 32 updates.
            Position.Y = 88f;
            rotation = rot;
            desiredRotation = rot;
            velocityPower = velpower;

            // Pulses Alpha toward 5 and back every 0.1 s, repeating for the orb's whole life.
            tweener.Tween(this, new { Alpha = 5f }, .1f, 0).Repeat().Reflect();

            // Every 0.05 s, while Update keeps advancing the tweener, spawns a fire particle
            // 16..47 units up, up to 28 units to either side and a few units off in Z, with a
            // random velocity.
            tweener.Timer(.05f, 0).Repeat().OnComplete(delegate
            {
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
            });
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener is advanced before the Stopped check, so the pulse and particle timer
            // still run on the update the orb dies.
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
                    if (waitTimer > -120)
                    {
                        // Angle from the orb to the player on the ground plane, built from the
                        // negated X offset and the Z offset, both truncated to whole units.
                        // Example: orb at X 100, Z 100 and player at X 200, Z 100 gives Atan2(100,
                        // 0) = 90 degrees.
                        desiredRotation = (float)Math.Atan2(((int)Position.X - (int)Game1.player.Position.X) * -1, (int)Position.Z - (int)Game1.player.Position.Z);
                        desiredRotation = MathHelper.ToDegrees(desiredRotation);
                        // Atan2 gives -180..180 degrees; adding 360 maps negative angles into
                        // 0..360 so they compare directly with rotation.
                        if (desiredRotation < 0)
                        {
                            desiredRotation += 360;
                        }

                        float currentRot = rotation;
                        // Within 3 degrees the heading snaps to the target; otherwise it turns by
                        // rotationPower the short way round. A gap under 178 turns directly and a
                        // gap over 182 turns across the 0/360 seam. For example, current 10 and
                        // desired 350 differ by 340, so rotation drops to 8 and later wraps. A gap
                        // of 178..182 leaves it unchanged this update.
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
                    }
                    
                    // This wrap runs on every update once the wait is over, including after
                    // steering has ended.
                    if (rotation > 360)
                        rotation -= 360;
                    if (rotation < 0)
                        rotation += 360;
                }

                if (rotationPower > .1f)
                {
                    rotationPower -= .005f;
                }

                // AngleToVector turns the heading into a ground-plane step scaled by
                // velocityPower; its Y goes into world Z and the height is left alone.
                Vector2 vel = (AngleToVector(MathHelper.ToRadians(rotation)) * velocityPower);
                Position += new Vector3(vel.X, 0, vel.Y);
            }

            // This runs even on the update the orb is stopped, so the height keeps sinking toward
            // 24.
            if (Position.Y > 24)
                Position.Y -= 2;
            PlayerCollision();

            // Level size is measured in 64-unit tiles; leaving the level only clears Alive, so
            // Die's sound and explosion do not play.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0) { Alive = false; }
            if (Alpha < 0.0f) Die();

            // Inserting at 0 and then trimming index 25 keeps the list newest-first at no more
            // than 25 entries.
            oldPositions.Insert(0, Position);
            if (oldPositions.Count > 25)
                oldPositions.RemoveAt(25);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is Z minus height, so a higher orb is drawn further up the screen; the
            // layer depth follows Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, Position.Z + 1);

            // Trail copies use older positions and their own atlas cells, and appear only once the
            // history is long enough to hold that index.
            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z - (int)oldPositions[12].Y), new Rectangle(544, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[12].Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z - (int)oldPositions[23].Y), new Rectangle(592, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[23].Z + 1);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // One glow at the raised position plus two identical glows at ground level (Z only),
            // which stack and double the brightness at that spot.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(496, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(496, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);

            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z - (int)oldPositions[12].Y), new Rectangle(544, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z - (int)oldPositions[23].Y), new Rectangle(592, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            if (oldPositions.Count > 12)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[12].X, (int)oldPositions[12].Z), new Rectangle(544, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[12].Z + 1);
            if (oldPositions.Count > 23)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[23].X, (int)oldPositions[23].Z), new Rectangle(592, 496, 48, 48), Color.White * .3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[23].Z + 1);
        }

        /// <summary>
        /// Not guarded by Alive, so every call repeats the sound, light orbs, camera shake and
        /// ground fire. Setting Alpha to 0 does not meet Update's Alpha &lt; 0 test.
        /// </summary>
        public override void Die()
        {
            Alive = false;
            Alpha = 0;
            Game1.playSoundCue("blank057");
            Game1.makeLightOrb(Position, 15, .5f, 0, 4);
            Game1.makeLightOrb(Position, 15, .5f, .25f, 4);
            Game1.Camera.Shake(12, .98f);

            // Three ground fires at random offsets of up to 32 units on each axis, each given its
            // own random explosion speed.
            for (int i = 0; i < 3; i++)
            {
                GroundFire groundfire = new GroundFire(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(-32, 32)));
                groundfire.explosionSpeed = Game1.RandomFloat(2, 70, 1000);
                Game1.Particles.Add(groundfire);
            }
        }
    }
}
