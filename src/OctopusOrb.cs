/*
 * An enemy orb that flies in a straight line, is drawn as four sprites circling its centre, and
 * bursts on touching the player or once Stopped is set. The constructor picks a colour from row,
 * starts a looping alpha tween, and flashes the screen when spawned on camera. Update moves and
 * animates the orb and recomputes the four arm points that Draw uses. Die spawns light, dust and
 * four Orb projectiles once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class OctopusOrb : Projectile
    {
        float armRotation = 0f;
        /// <summary>
        /// Green is kept for row 0 and any row outside 1 to 5; the colour tints the spawn flash and
        /// the burst dust.
        /// </summary>
        Color colour = new Color(128, 255, 128);

        public float alphaTo = 1f;

        public OctopusOrb(Vector3 position, Vector3 velocity, int row = 0, bool playSound = true)
        {
            Size = new Point(6, 6);
            Row = row;
            Position = position;
            Velocity = velocity;

            // Alpha swings toward 5 and back every 0.1 s forever, and Draw multiplies white by it.
            tweener.Tween(this, new { Alpha = 5 }, 0.1f).Repeat(-1).Reflect();

            if (row == 1) { colour = new Color(255, 0, 219); }
            else if (row == 2) { colour = new Color(49, 167, 255); }
            else if (row == 3) { colour = new Color(255, 245, 89); }
            else if (row == 4) { colour = new Color(255, 20, 3); }
            else if (row == 5) { colour = new Color(255, 0, 0); }

            // Sound and flash happen only when the orb spawns inside CamRect; playSound false
            // silences the cue but keeps the flash.
            if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
            {
                if (playSound) { Game1.playSoundCue("blank094", position); }
                Game1.fadeController.flashScreen_Lights(colour, null, 0, alphaTo, 0.10f, true, 1);
            }
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Stopped comes from an earlier frame's collision, so a wall stop bursts the orb at
            // the start of the next update.
            if(Stopped)
            {
                Die();
                return;
            }

            // Milliseconds are scaled by TimeDelta and truncated. At 16 ms and TimeDelta 1, Timer
            // passes 80 on the sixth update (96), so each of frames 0 to 5 lasts six updates.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Frame++;
                Timer = 0;
                if (Frame > 5) { Frame = 0; }
            }
            Position.X += Velocity.X * Game1.TimeDelta;
            // The Z step is skipped once the X move has stopped the orb, so it does not keep
            // moving before bursting.
            CollisionX();
            if (!Stopped)
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;
                CollisionZ();
            }

            { //Arm positions

                Rectangle mRect = GetRectangle();

                Rectangle pRect = Game1.player.GetRectangle();
                if (pRect.Intersects(mRect))
                {
                    // Die runs first and is guarded by Alive; the damage comes from one Velocity
                    // step behind the orb.
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 8);
                }

                // The arms turn 0.06 radians per update, not scaled by TimeDelta.
                armRotation += 0.06f;

                // The four arm points sit 40 units from the centre at angles a quarter turn apart;
                // only these are drawn, while hits use the centre rectangle.
                Vector2 newvec = AngleToVector(armRotation) * 40;
                op1 = new Vector2(Position.X + newvec.X, Position.Z + newvec.Y);

                newvec = AngleToVector(armRotation+1.57079633333333f) * 40;
                op2 = new Vector2(Position.X + newvec.X, Position.Z + newvec.Y);

                newvec = AngleToVector(armRotation + 3.1415926666666666f) * 40;
                op3 = new Vector2(Position.X + newvec.X, Position.Z + newvec.Y);

                newvec = AngleToVector(armRotation - 1.57079633333333f) * 40;
                op4 = new Vector2(Position.X + newvec.X, Position.Z + newvec.Y);
            }
        }
        Vector2 op1 = Vector2.Zero;
        Vector2 op2 = Vector2.Zero;
        Vector2 op3 = Vector2.Zero;
        Vector2 op4 = Vector2.Zero;
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each arm uses the same 29x29 cell, so Frame 2 on Row 1 reads from (378, 476).
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)op1.X, (int)op1.Y),
                new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29),
                Color.White * Alpha, Rotation, new Vector2(15, 15), Scale, Se, Position.Z + 1.62f);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)op2.X, (int)op2.Y),
                new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29),
                Color.White * Alpha, Rotation, new Vector2(15, 15), Scale, Se, Position.Z + 1.62f);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)op3.X, (int)op3.Y),
                new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29),
                Color.White * Alpha, Rotation, new Vector2(15, 15), Scale, Se, Position.Z + 1.62f);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)op4.X, (int)op4.Y),
                new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29),
                Color.White * Alpha, Rotation, new Vector2(15, 15), Scale, Se, Position.Z + 1.62f);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
        }
        public override void Die()
        {
            // The Alive check makes the burst happen once even if Die is called again.
            if (Alive)
            {
                Game1.makeLightOrb(Position, 15, 0.2f, 0f, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, 0.1f, 4);
                Game1.makeLightOrb(Position, 15, 0.2f, 0.2f, 4);
                Game1.playSoundCue("blank088", Position);

                Alive = false;

                for (int sp = 0; sp < 20; sp++)
                {
                    // Dust spawns within about 20 units of X, between 2 and 8 units past Z, 20 to
                    // 40 high, with size 1 or 2.
                    int newX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int newZ = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);

                    int rndSize = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(newX, Game1.RandomNumber.Next(20, 40), newZ), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)),
                        new Vector3(rndSize, 0, rndSize), colour, 1));
                    //Dust with random direction   //Accelerate upwards;   //Colour (grass dust)
                }
                Game1.Particles.Add(new LightCircle_Expanding(Position));
                //Add four eye orbs

                for (int i = 0; i < 4; i++)
                {
                    // The four Orbs leave at 300, 340, 380 and 420 degrees (the last two the same
                    // as 20 and 60) with speed 8.
                    Vector2 newVel = AngleToVector(MathHelper.ToRadians(300 + i * 40)) * 8;
                    Game1.Projectiles.Add(new Orb(Position, new Vector3(newVel.X, 0, newVel.Y)));
                }
            }
        }
    }
}
