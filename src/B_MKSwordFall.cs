/*
 * Drops a sword from height 800 at 12 units per Update, trailing purple dust, then leaves it on
 * the ground for up to 5 seconds of scaled time. The sword can hurt the player only after landing.
 * Then an overlap of its rectangle with the player's damages them and removes it. The end of the
 * timer removes it too. Die gives the light, sound and dust burst once, because the Alive flag
 * guards it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class B_MKSwordFall : Projectile
    {
        public B_MKSwordFall
            (Vector3 position)
        {
            // Small collision box; only the ground phase tests it.
            this.Size = new Point(14, 10);
            this.Position = position;
            // The sword falls 12 per tick, unscaled by TimeDelta, so it needs 67 ticks to land: at
            // 66 ticks it is at 8, and the next tick takes it to -4.
            this.Position.Y = 800;
            // Row 1 and Frame 5 pick the same sheet strip B_MKOrb draws for its row 1.
            this.Row = 1;
            this.Frame = 5;
            // Rotated a half turn for the falling pose.
            this.Rotation = MathHelper.Pi;
            
            // Tweens Frame toward 5 every 0.1 s, repeating and reflecting until landing cancels
            // the tween.
            tweener.Tween(this, new
            {
                Frame = 5
            }, 100 * 0.001f, 0f).Repeat(-1).Reflect();
            Game1.playSoundCue("blank180");
        }
        public override void Update(GameTime gameTime)
        {
            // Tween time scales with TimeDelta.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            

            if (Position.Y > 0)
            {
                // Two dust motes per tick within 28 units in X and Z, at the sword's current
                // height.
                for (int i = 0; i < 2; i++)
                {
                    Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(this.Position.X + Game1.RandomNumber.Next(-28, 28), this.Position.Y, this.Position.Z + Game1.RandomNumber.Next(-28, 28)),
                                                          new Vector3(
                                                            Game1.RandomFloat(-200, 200, 100),
                                                            Game1.RandomFloat(20, 200, 100),
                                                            Game1.RandomFloat(-100, 100, 100)),
                                                          new Vector3(2, 0, 2), new Color(176, 72, 199), 1, 0));
                }
                Position.Y -= 12;
                // The landing clamps height to 0. It freezes the animation by cancelling the tween
                // and setting Frame to -1, so Draw samples one cell left of the first frame
                // column. The ground timer restarts here.
                if (Position.Y < 1)
                {
                    Position.Y = 0;
                    Frame = -1;
                    Timer = 0;
                    tweener.CancelAndComplete();
                }
            }
            else
            {
                // The lifetime counts scaled milliseconds, so a slower TimeDelta keeps the sword
                // on the ground longer.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 5000)
                {
                    Die();
                }

                Rectangle playerRect = Game1.player.GetRectangle();
                Rectangle orbRect = this.GetRectangle();
                // There is no rolling exemption here, unlike B_MKOrb.
                if (playerRect.Intersects(orbRect))
                {
                    Die();
                    // The sword deals 1 damage, from one velocity step behind its position.
                    Game1.player.DamageMe(this.Position - this.Velocity, 1, 8, false);
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite is lifted on screen by Y and sorts by Z plus 300.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(696 + (this.Frame * 26), 768 + (this.Row * 54), 26, 54), Color.White * Alpha,
                                 Rotation, new Vector2(13, 27), Scale, Se, Position.Z + 300 + Zdepth);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(851, 368, 77, 59), Color.White * 0.2f,
                                 Rotation, new Vector2(60, 29), Scale, Se, 0f);
        }
        public override void Die()
        {
            if (Alive)
            {
                // The light sits 32 units further along Z.
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2f, 0, 4);
                Game1.playSoundCue("blank156", Position);
                Alive = false;
                for (int i = 0; i < 8; i++)
                {
                    int randX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int randY = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int randWH = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(randX, Game1.RandomNumber.Next(20, 40), randY),
                                                          new Vector3(
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100)),
                                                          new Vector3(randWH, 0, randWH), new Color(176, 72, 199), 1, 0));
                }
            }
        }
    }
}
