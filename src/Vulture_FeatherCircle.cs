/*
 * A feather-ring projectile that grows in, homes on the player for a while, then flies in a
 * straight line. The IgnoreCollision countdown drives its phases: first its velocity is re-aimed
 * at the player, then it holds still, then it moves through walls, and finally it moves with wall
 * collision. Its large hit box is tested against the player and the level's collision rectangles.
 * Once it strays more than 32 px outside the map, it is removed outright.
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
    public class Vulture_FeatherCircle : Projectile
    {
        public Vulture_FeatherCircle(Vector3 position, Vector3 velocity)
        {
            this.Position = position;
            this.Velocity = velocity;
            base.Size = new Point(16, 16);
            this.Scale = 4f;
            // Scale ends at 0 so scaleUp can grow the ring from nothing. IgnoreCollision 60 counts
            // down once per moving update.
            this.IgnoreCollision = 60;
            this.Scale = 0f;
            this.scaleUp();
        }

        public void scaleUp()
        {

            // The ring grows from 0 to 4 in 1 s with a back-out overshoot. OnComplete then starts
            // an endless 0.4 s pulse between 4 and 4.5.
            this.tweener.Tween(this, new
            {
                Scale = 4
            }, 1f, 0f).Ease(new Func<float, float>(Ease.BackOut)).OnComplete(new Action(() =>
            {

                tweener.Tween(this, new
                {
                    Scale = 4.5f
                }, 0.4f, 0f).Ease(new Func<float, float>(Ease.SineInOut)).Repeat(-1).Reflect();
            }));
            return;
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens, frames and movement here use raw time and per-update steps, without
            // TimeDelta.
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (this.Stopped)
            {
                this.Die();
            }
            else
            {
                this.Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (this.Timer > 80)
                {
                    this.Frame++;
                    this.Timer = 0f;
                    // Two frames, swapped every 80 ms.
                    if (this.Frame > 1)
                    {
                        this.Frame = 0;
                    }
                }
                // A ring built with zero velocity never counts down, homes or moves.
                if (this.Velocity != Vector3.Zero)
                {
                    // The phases follow the update count n, where IgnoreCollision = 60 - n.
                    // Updates 1 to 19 re-aim, 20 to 30 hold still, 31 to 59 move through walls,
                    // and from update 60 on the ring moves with collision.
                    if (this.IgnoreCollision > 0)
                    {
                        this.IgnoreCollision--;
                    }
                    if (this.IgnoreCollision < 30)
                    {
                        this.Position.X += this.Velocity.X;
                        if (this.IgnoreCollision < 1)
                        {
                            this.CollisionX();
                        }
                        if (!this.Stopped)
                        {
                            this.Position.Z += this.Velocity.Z;
                            if (this.IgnoreCollision < 1)
                            {
                                this.CollisionZ();
                            }
                        }
                    }
                    if (this.IgnoreCollision > 40)
                    {
                        // The direction is recomputed every update of the homing phase, so the one
                        // set at update 19 is the one the ring later flies.
                        this.Velocity = this.GetVelocityToPlayer(10f);
                    }
                }
                Rectangle rectangle = Game1.player.GetRectangle();
                // The hit box is 8 times Size around the centre: 128 by 128, reaching 64 px out on
                // each side.
                Rectangle r = new Rectangle((int)this.Position.X - this.Size.X * 4, (int)this.Position.Z - this.Size.Y * 4, this.Size.X * 8, this.Size.Y * 8);
                if (rectangle.Intersects(r))
                {
                    this.Die();
                    Game1.player.DamageMe(this.Position - this.Velocity, 1, 8f, false);
                }
                // Any animated collision rectangle of the level that overlaps the hit box bursts
                // the ring; repeat Die calls do nothing.
                for (int i = 0; i < Game1.CurrentLevel.Coll_Anims.Count; i++)
                {
                    rectangle = Game1.CurrentLevel.Coll_Anims[i];
                    if (rectangle.Intersects(r))
                    {
                        this.Die();
                    }
                }
            }
            // This check runs even when the ring is stopped. Leaving the map (sized in 64 px
            // tiles) by more than 32 px on any side, or Alpha dropping below 0, clears Alive
            // without the Die burst.
            if (this.Position.X > (Game1.CurrentLevel.Width * 64 + 32) || this.Position.X < -32f || this.Position.Z > (Game1.CurrentLevel.Height * 64 + 32) || this.Position.Z < -32f || this.Alpha < 0f)
            {
                this.Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 60 px tiles at column 490 + Frame*60 on row 850, centred at 30. The first
            // draw is raised by height Y; the second is a faint black shadow at ground level with
            // fixed depth 6 + Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Microsoft.Xna.Framework.Rectangle(490 + this.Frame * 60, 850, 60, 60), Microsoft.Xna.Framework.Color.White * this.Alpha, this.Rotation, new Vector2(30f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z), new Microsoft.Xna.Framework.Rectangle(490 + this.Frame * 60, 850, 60, 60), Microsoft.Xna.Framework.Color.Black * 0.2f, this.Rotation, new Vector2(30f), this.Scale, this.Se, 6f + this.Zdepth);
        }

        public override void Die()
        {
            if (this.Alive)
            {
                Game1.playSoundCue("blank096", base.Position);
                this.Alive = false;
                // Ends the scale tweens, including the endless pulse, before the burst.
                this.tweener.CancelAndComplete();


                // Seven giblets are placed on a 64 px ring in 45° steps (0.7853982 rad), covering
                // 0° to 270°. Each is thrown upward at 500 to 900.
                for (int i = 0; i < 7; i++)
                {
                    Vector2 offset = AngleToVector(i * 0.7853982f) * 64f;
                    Game1.Particles.Add(new Giblet(base.Position + new Vector3(offset.X, 0, offset.Y), new Vector3(Game1.RandomFloat(-400, 400, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-400, 400, 100)), 60, true, true));
                }
            }
        }
    }
}
