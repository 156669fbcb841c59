using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Crystal switch charged by the player's laser: Player.LaserUpdate calls ChargeMe on every
    /// frame the beam touches it. Held long enough it turns on for good and opens the walls and
    /// gates of its IDNumber, like the other switches; let go early, the charge drains away.
    /// Velocity.X is its rotation in quarter turns and Velocity.Z a draw depth offset (editor
    /// "rot" and "zdep").
    /// </summary>
    public class SwitchLaser : LevelObject
    {
        private const int FULL_CHARGE = 60;

        private int charge;
        private bool charged;

        public SwitchLaser(Vector3 position)
        {
            Name = "SwitchLaser";
            Position = position;
            Size = new Vector3(12, 16, 8);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 10);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// One step of charge per laser frame; the frame shows how full it is (0 to 4) and Row 1
        /// is the switched-on look.
        /// </summary>
        public void ChargeMe()
        {
            if (Row == 1)
                return;
            charged = true;
            charge += 2;
            Frame = charge * 4 / FULL_CHARGE;
            if (charge >= FULL_CHARGE)
            {
                Row = 1;
                Frame = 0;
                Game1.playSoundCue("pressurePlate");
                Game1.playSoundCue("blank027");
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.1f, true, 1);
                bounce(5f, 0.15f, 1);
                OpenWallsAndGates();
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Without the beam this frame the charge drains at half the rate it fills.
            if (Row == 0)
            {
                if (!charged && charge > 0)
                {
                    charge--;
                    Frame = charge * 4 / FULL_CHARGE;
                }
                charged = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, Velocity.X * (float)(Math.PI / 2), Center, Scale, SpriteEffects.None, Position.Z + Velocity.Z + Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (Row == 1 || charge > 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 2 * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.4f, 0, Center, Scale * 2, SpriteEffects.None, 1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4.56f);
        }
    }
}
