/*
 * Drives a hat that the pirate captain boss throws and then catches back. The hat slides across
 * the floor on X and Z at a fixed height, kicking up dust and hurting the player on contact.
 * Hitting the room limits or the player switches it into a return flight that homes on the boss.
 * Once it comes within 64 units of the boss, it clears the boss's waiting flag and resets the boss
 * animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_PirateHat : Projectile
    {
        /// <summary>
        /// Only ever 0 (thrown) or 4 (returning to the boss) in this class.
        /// </summary>
        private int state;

        private BossPirateCaptain theboss;


        public B_PirateHat(Vector3 position, Vector3 velocity, BossPirateCaptain boss)
        {
            Size = new Point(6, 6);
            Position = position;
            // Fixed height of 48, so the hat is drawn 48 units above its shadow.
            Position.Y = 48;
            Velocity = velocity;
            theboss = boss;
        }


        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                Die();
                return;
            }

            // Scaled by TimeDelta. Once 60 scaled milliseconds have built up, the spin frame
            // advances and one dust puff is emitted.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;

                // Frame 1 comes once per 0..3 cycle, so the slash sound plays once per spin.
                if (Frame == 1)
                {
                    Game1.playSoundCue("slash_10");
                }

                Game1.Particles.Add(new P_Dust(Position + new Vector3(22, 0, 0), new Vector3(Game1.RandomFloat(-100, 100, 100), 0, Game1.RandomFloat(0, 100, 100)), new Vector3(1, 0, 1), Color.White, 1, 0));

                if (Frame > 3)
                {
                    Frame = 0;
                }
            }

            if (state < 3)
            {
                Position.X += Velocity.X * Game1.TimeDelta;

                // The allowed X band runs from six tiles inside the left edge to six tiles inside
                // the right edge. For a 20-tile level that is 384..896. The step is undone so the
                // hat stays in the band.
                if (Position.X < 6 * 64 || Position.X > Game1.CurrentLevel.Width * 64 - 6 * 64)
                {
                    Position.X -= Velocity.X * Game1.TimeDelta;
                    // Reverses and speeds up by 10%. For example, X 5 becomes -5.5 and Z 3 becomes
                    // 3.3.
                    Velocity.X = Velocity.X * -1.1F;
                    Velocity.Z = Velocity.Z * 1.1F;
                    state = 4;
                }
                
                Position.Z += Velocity.Z * Game1.TimeDelta;

                // The Z band is fixed at tiles 5..15, which is 320..960.
                if (Position.Z < 5 * 64 || Position.Z > 15 * 64)
                {
                    Position.Z -= Velocity.Z * Game1.TimeDelta;
                    Velocity.Z = Velocity.Z * -1.1F;
                    Velocity.X = Velocity.X * 1.1F;
                    state = 4;
                }
                                
                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                {
                    if (Game1.player.Rolling == false)
                    {
                        state = 4;
                        // The damage source is one velocity step behind the hat, along the way it
                        // came from.
                        Vector3 hpos = Position + (Velocity * -1);
                        Game1.player.DamageMe(hpos, 1, 8);
                    }
                }
            }
            else
            {
                //Fly towards the boss
                float angle = VectorToAngle(new Vector2(theboss.Position.X - Position.X, theboss.Position.Z - Position.Z));

                // A fixed 11 units per update toward the boss, not scaled by TimeDelta.
                Vector2 vel = AngleToVector(angle) * 11;

                Position += new Vector3(vel.X, 0, vel.Y);
            }

            // A freshly thrown hat with state 0 is never caught, even if it starts beside the
            // boss.
            if (state > 0)
            {
                //Collided with the boss
                if (Vector2.Distance(new Vector2(theboss.Position.X, theboss.Position.Z), new Vector2(Position.X, Position.Z)) < 64)
                {
                    Game1.playSoundCue("hop_9");
                    Alive = false;
                    theboss.waitingForHat = false;
                    theboss.Frame = 8;
                    theboss.Timer = 0;
                }
            }

           
        }


       public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 26x22 cells starting at x=800 and drawn at scale 4. The second draw is a
            // 30% black shadow on the ground, one depth unit behind.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(800 + (Frame * 26), 240, 26, 22), Color.White * Alpha, Rotation, new Vector2(6, 6), 4, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)(Position.Z)), new Rectangle(800 + (Frame * 26), 240, 26, 22), Color.Black * 0.3F, Rotation, new Vector2(6, 6), 4, Se, Position.Z - 1 + Zdepth);
        }

        public override void Die()
        {
            // The Alive guard keeps the smoke puff from spawning twice.
            if (Alive == true)
            {
                Alive = false;

                Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
            }
        }

        public override void Stop()
        {
            Die();
        }
    }
}
