/*
 * Turns a still cart into the start of a hop into it. Each Update checks whether the player is
 * near the cart, facing it, has DamageTimer below 50 and MineCartPre 0, and whether cooldown is
 * below 50; if so it sets the player's ShowCartJump flag and lets the A button start the hop. The
 * hop sets MineCartPre to 1, stores the cart's position on the player, picks a jump animation and
 * gives an upward velocity. The cart blocks the player only while Frame is 2 or MineCartPre is 0,
 * so the player can pass into it during the hop. Draw shows Frames 0 and 1 only.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class MineCart : LevelObject
    {
        /// <summary>
        /// Milliseconds left before the prompt can show again; it counts down by elapsed time
        /// scaled by TimeDelta.
        /// </summary>
        public int cooldown = 0;
        /// <summary>
        /// Set again every Update, so only a cart that met the prompt conditions this update reacts
        /// to A, even though ShowCartJump is shared on the player.
        /// </summary>
        bool canPresssA = false;
        public MineCart(Vector3 position)
        {
            Name = "MineCart";
            Position = position;
            Size = new Vector3(16, 16, 16);
            Collidable = true;
            Breakable = false;
            Velocity = new Vector3(0, 0, 0);

            PlayerSlideOff = false;
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }

        }
        public override void onCollision(string xz, Player entity)
        {
            if (Frame == 2)
            { base.onCollision(xz, entity); return; }
            if (Game1.player.MineCartPre == 0)
            {
                base.onCollision(xz, entity);
            }
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)(gameTime.ElapsedGameTime.TotalSeconds));
            canPresssA = false;
            if (cooldown > 0)
            {
                // The int cast drops fractions; e.g. 16 ms times a TimeDelta of 0.5 takes 8 off.
                cooldown -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            if (Game1.player.DamageTimer < 50 && cooldown < 50 && Game1.player.MineCartPre == 0)
            {
                // With Size 16 the box is X - 40 to X + 40 and Z - 40 to Z + 40, an 80-by-80 area
                // around the cart.
                if (new Rectangle((int)this.Position.X - (int)this.Size.X * 2 - 8,
                            (int)this.Position.Z - (int)this.Size.Z * 2 - 8,
                            (int)this.Size.X * 4 + 16,
                            (int)this.Size.Z * 4 + 16).Intersects(Game1.player.GetRectangle()))
                {
                    if (Game1.player.IsFacing(this.Position, 0.1f))
                    {
                        Game1.player.ShowCartJump = true;
                        canPresssA = true;
                    }
                }
            }
            if (Game1.player.ShowCartJump && Input.A_Button_Pressed() && canPresssA)
            {
                Game1.playSoundCue("hop");

                // MineCartPre 1 also makes onCollision stop blocking, so the player can land in
                // the cart.
                Game1.player.MineCartPre = 1;
                Game1.player.MineCartPreX = (int)this.Position.X;
                Game1.player.MineCartPreZ = (int)this.Position.Z;

                Game1.player.Frame = 1;
                Game1.player.Timer = 0;
                // Direction 1 gives Jump_Up, 3 gives Jump_Down, and any other value gives
                // Jump_Side.
                if (Game1.player.Direction == 1)
                    Game1.player.CurrentAnimation = Player.Animations.Jump_Up;
                else if (Game1.player.Direction == 3)
                    Game1.player.CurrentAnimation = Player.Animations.Jump_Down;
                else
                    Game1.player.CurrentAnimation = Player.Animations.Jump_Side;
                // The hop goes straight up with speed 6, and horizontal motion is cleared.
                Game1.player.Velocity.Y = 6;
                Game1.player.Velocity.X = 0;
                Game1.player.Velocity.Z = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 18 by 17 at Frame * 18 from the texture's corner, not TextureOffset, and
            // Frame 2 or higher draws nothing.
            if (Frame < 2)
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(this.Frame * 18, 0, 18, 17), Color.White,
                0f,
                new Vector2(9, 9),
                Scale,
                SpriteEffects.None,
                (int)Position.Z - 16 + Zdepth);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload draws Frame 0 at the given point, with depth taken from the camera's
            // top edge plus a quarter of the mouse Y.
            float spos = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                spos = spos / (float)64 * 64;
            }
            spriteBatch.Draw(Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(0, 0, 18, 17), Color.White,
                0f,
                new Vector2(9, 9),
                Scale,
                SpriteEffects.None,
                spos);
        }
    }
}
