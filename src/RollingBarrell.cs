/*
 * Moves a breakable barrel in a straight line by a fixed velocity each update until it hits the
 * player, a blocked tile or a weapon, or leaves the level. The constructor picks a sprite row from
 * the velocity. Update advances, animates and checks the end conditions, and Die removes the
 * barrel with a sound and a smoke puff. Leaving the level or fading out removes it without either.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class RollingBarrell : LevelObject
    {
        /// <summary>
        /// Row selection across the four sign cases reduces to one rule: row 0 when |X| &gt; |Z|,
        /// row 1 otherwise, including ties and zero velocity. Example: velocity (−3, 0, 1) takes
        /// the X≤0, Z&gt;0 branch, and 3 &gt; 1 gives row 0.
        /// </summary>
        public RollingBarrell(Vector3 position, Vector3 velocity)
        {
            Name = "RollingBarrell";
            Position = position;
            Size = new Vector3(14, 0, 6);
            Collidable = true;
            Breakable = true;
            Health = 1;
            Velocity = velocity;

            FrameSize = new Point(16, 18);
            Center = new Vector2(8,13);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }

            

            if (velocity.X > 0 && Velocity.Z > 0)
            {
                if (Velocity.X > velocity.Z)
                {
                    Row = 0;
                }
                else
                {
                    Row = 1;
                }
            }
            else if (velocity.X > 0)
            {
                if (Velocity.X > velocity.Z * -1)
                {
                    Row = 0;
                }
                else
                {
                    Row = 1;
                }
            }
            else if( velocity.Z > 0)
            {
                if (Velocity.X * -1 > velocity.Z)
                {
                    Row = 0;
                }
                else
                {
                    Row = 1;
                }
            }
            else
            {
                if (Velocity.X * -1 > velocity.Z * -1)
                {
                    Row = 0;
                }
                else
                {
                    Row = 1;
                }
            }
        }
        /// <summary>
        /// Any weapon hit destroys the barrel, whatever the damage or type.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            Die();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Six-frame roll cycle, one step per 60 ms of TimeDelta-scaled time. The movement
            // below is applied per update and is not scaled.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;
                if (Frame > 5)
                {
                    Frame = 0;
                }
            }
            Position += Velocity;

            // Touching the player damages the player from the barrel's position and destroys the
            // barrel.
            if (this.GetRectangle().Intersects(Game1.player.GetRectangle()))
            {
                Game1.player.DamageMe(Position, 1, 8, false);
                Die();
            }

            // Converts the position to 64-pixel tiles. Grid_Collision is indexed [z, x], and a
            // value of 1 stops the barrel. Integer division truncates toward zero, so positions
            // −63..−1 still map to tile 0.
            int posx = (int)Position.X / 64;
            int posz = (int)Position.Z / 64;
            if (posx > -1 && posz > -1 && posx < Game1.CurrentLevel.Width && posz < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[posz, posx] == 1)
                {
                    Die();
                }
            }

            // Leaving the level's pixel bounds, or Alpha dropping below zero, removes the barrel
            // without the poof.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame picks the column, and Row picks the horizontal or vertical roll strip.
            spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z+Zdepth);
        }

        /// <summary>
        /// Shared end for player contact, solid tiles and weapon hits.
        /// </summary>
        void Die()
        {
            Alive = false;
            Game1.playSoundCue("poof");
            Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
        }

    }
}
