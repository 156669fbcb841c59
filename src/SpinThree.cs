/*
 * A projectile that travels across the X/Z ground plane while three sprites orbit its centre, so
 * it looks like a spinning three-armed shot. The constructor picks a tint from the row, and
 * flashes the screen with that tint when the shot spawns inside the camera. Update moves the shot,
 * lowers it to height 48 and recomputes the three orbit points that Draw uses. When the shot is
 * stopped or touches the player, Die bursts it into dust and light and fires three Orbs toward the
 * player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace BlossomTales2
{
    public class SpinThree : Projectile
    {
        /// <summary>
        /// Angle in radians of the first arm. It grows by 0.06 each update and is not scaled by
        /// TimeDelta, so the spin speed follows the update rate.
        /// </summary>
        private float armRotation;
        public float alphaTo = 1f;
        /// <summary>
        /// Tint used for the spawn flash and the death dust. It stays light green unless the row
        /// picks another colour.
        /// </summary>
        private Color colour = new Color(128, 255, 128);
        /// <summary>
        /// op1 to op3 hold the world X/Z points where the arm sprites are drawn, and Update
        /// refreshes them every call.
        /// </summary>
        private Vector2 op1 = Vector2.Zero;
        private Vector2 op2 = Vector2.Zero;
        private Vector2 op3 = Vector2.Zero;
        private Vector2 op4 = Vector2.Zero;

        public SpinThree(Vector3 position, Vector3 velocity, int row = 0, bool playSound = true)
        {
            Size = new Point(6, 6);
            Row = row;
            Position = position;
            Velocity = velocity;
            // Scale swings to 5 and back every 0.1 s forever. Reflect makes each repeat run
            // backwards, so the sprite pulses rather than snapping.
            tweener.Tween(this, new
            {
                Scale = 5
            }, 0.1f, 0f).Repeat(-1).Reflect();
            // Row also picks the sprite strip in Draw. Rows outside 1 to 5 keep the default green.
            if (row == 1)
            {
                colour = new Color(255, 0, 219);
            }
            else if (row == 2)
            {
                colour = new Color(49, 167, 255);
            }
            else if (row == 3)
            {
                colour = new Color(255, 245, 89);
            }
            else if (row == 4)
            {
                colour = new Color(255, 20, 3);
            }
            else if (row == 5)
            {
                colour = new Color(255, 0, 0);
            }
            // The sound and flash happen only when the spawn point lies inside the camera
            // rectangle. The test uses X and Z because Z is the screen's vertical axis.
            if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
            {
                if (playSound)
                {
                    Game1.playSoundCue("blank094", position);
                }
                Game1.fadeController.flashScreen_Lights(colour, null, 0f, alphaTo, 0.1f, true, 1);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens run on scaled game time, so the pulse speeds up or slows down with TimeDelta.
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // A stopped shot bursts at the start of the next update and does nothing else that
            // frame.
            if (this.Stopped)
            {
                this.Die();
                return;
            }
            // The shot sinks one unit per update until it reaches 48. For example, a spawn height
            // of 50 takes two updates.
            if (this.Position.Y > 48f)
            {
                this.Position.Y -= 1f;
            }
            this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Each frame lasts 80 ms across the six frames 0 to 5, a 480 ms loop.
            if (this.Timer > 80)
            {
                this.Frame++;
                this.Timer = 0f;
                if (this.Frame > 5)
                {
                    this.Frame = 0;
                }
            }
            // X and Z move and collide separately, and the Z step is skipped if the X step stopped
            // the shot.
            this.Position.X += this.Velocity.X * Game1.TimeDelta;
            this.CollisionX();
            if (!this.Stopped)
            {
                this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
                this.CollisionZ();
            }
            if (Game1.player.GetRectangle().Intersects(this.GetRectangle()))
            {
                this.Die();
                // The damage source point is one velocity step behind the shot.
                Game1.player.DamageMe(this.Position - this.Velocity, 1, 8f, false);
            }
            this.armRotation += 0.06f;
            // The offsets 2.0943952 and 4.1887903 are 120° and 240° in radians, which spaces the
            // three arms evenly on a 40 px circle around the centre.
            Vector2 armOffset = AngleToVector(this.armRotation) * 40f;
            this.op1 = new Vector2(this.Position.X + armOffset.X, this.Position.Z + armOffset.Y);
            armOffset = AngleToVector(this.armRotation + 2.0943952f) * 40f;
            this.op2 = new Vector2(this.Position.X + armOffset.X, this.Position.Z + armOffset.Y);
            armOffset = AngleToVector(this.armRotation + 4.1887903f) * 40f;
            this.op3 = new Vector2(this.Position.X + armOffset.X, this.Position.Z + armOffset.Y);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each arm uses a 29 px tile at column 320 + Frame*29 and row 447 + Row*29, so Row
            // keeps the sprite matching the tint. The draw depth is Z plus 1.62.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.op1.X, (int)this.op1.Y), new Microsoft.Xna.Framework.Rectangle(320 + this.Frame * 29, 447 + this.Row * 29, 29, 29), Microsoft.Xna.Framework.Color.White * this.Alpha, this.Rotation, new Vector2(15f), this.Scale, this.Se, this.Position.Z + 1.62f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.op2.X, (int)this.op2.Y), new Microsoft.Xna.Framework.Rectangle(320 + this.Frame * 29, 447 + this.Row * 29, 29, 29), Microsoft.Xna.Framework.Color.White * this.Alpha, this.Rotation, new Vector2(15f), this.Scale, this.Se, this.Position.Z + 1.62f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.op3.X, (int)this.op3.Y), new Microsoft.Xna.Framework.Rectangle(320 + this.Frame * 29, 447 + this.Row * 29, 29, 29), Microsoft.Xna.Framework.Color.White * this.Alpha, this.Rotation, new Vector2(15f), this.Scale, this.Se, this.Position.Z + 1.62f);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Alive guards the burst, so later calls do nothing. This runs both when the shot is
        /// stopped and when it hits the player.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Game1.makeLightOrb(Position, 15, 0.2f, 0, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, .1f, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, .2f, 4);
                Game1.playSoundCue("blank088", Position);
                Alive = false;
                // Twenty dust bits in the shot's tint, spread over X-20 to X+19, Z+2 to Z+7 and
                // height 20 to 39, each 1 or 2 wide.
                for (int i = 0; i < 20; i++)
                {
                    int x = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int dustSize = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(x, Game1.RandomNumber.Next(20, 40), z), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)), new Vector3(dustSize, 0, dustSize), colour));
                }
                Game1.Particles.Add(new LightCircle_Expanding(Position));

                // Three Orbs at speed 8: one aimed straight at the player and two angled 0.3 rad
                // to either side.
                Vector2 velocityToPlayer = AngleToVector(GetRotationToPlayer()) * 8;
                Game1.Projectiles.Add(new Orb(Position, new Vector3(velocityToPlayer.X, 0, velocityToPlayer.Y)));

                velocityToPlayer = AngleToVector(GetRotationToPlayer() - .3f) * 8;
                Game1.Projectiles.Add(new Orb(Position, new Vector3(velocityToPlayer.X, 0, velocityToPlayer.Y)));

                velocityToPlayer = AngleToVector(GetRotationToPlayer() + .3f) * 8;
                Game1.Projectiles.Add(new Orb(Position, new Vector3(velocityToPlayer.X, 0, velocityToPlayer.Y)));

            }
        }
    }
}
