using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class WishingWell : LevelObject
    {
        public WishingWell(Vector3 position)
        {
            Name = "WishingWell";
            Position = position;
            Size = new Vector3(64, 0, 56);
            Collidable = true;
            TwoDimentional = true;

            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Init()
        {
        }

        public override void onCollision(string xz, Player entity)
        {
            // Requiring Velocity.X to be 0 blocks interaction while the well animates. It is also
            // skipped during the player's GetItem animation.
            if ((int)Velocity.X == 0 && xz == "z" && Game1.player.CurrentAnimation != Player.Animations.GetItem)
            {
                Game1.player.ShowReadButton = true;
                // A press only counts once noDialogBuffer has dropped below 1.
                if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1)
                {
                    DialogLibrary.NPC_RunLine(-1, 252, new Vector2((int)Position.X, (int)Position.Z));
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if ((int)Velocity.X == 1)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                // Frames advance one per update after 80 ms have built up, and reaching frame 12
                // switches to the hold state.
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;

                    if (Frame > 12)
                    {
                        Frame = 12;
                        Velocity.X = 2;
                    }
                }
            }
            else if ((int)Velocity.X == 2)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                if (Timer > 1000)
                {
                    Timer = 0;
                    Velocity.X = 3;
                    // This is where player controls are handed back, before the well starts
                    // reversing.
                    Game1.player.RemovePlayerControls = false;
                }
            }
            else if ((int)Velocity.X == 3)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                if (Timer > 80)
                {
                    Timer = 0;
                    Frame--;

                    // Reaching frame 0 puts the well back in idle, which re-enables interaction.
                    if (Frame < 1)
                    {
                        Frame = 0;
                        Velocity.X = 0;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 43x44 cells in one strip from TextureOffset. They are drawn at scale 4,
            // shifted by +128 and +132, with depth Position.Z + 116.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 128, (int)Position.Z + 132),
                 new Rectangle(TextureOffset.X + Frame * 43, TextureOffset.Y, 43, 44),
                   Color.White, 0, new Vector2(22, 30), 4, SpriteEffects.None, Position.Z + 128 - 12);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The editor preview scales Size by 4, so 64x56 becomes a 256x224 box with a centred
            // label.
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)(Size.X), (int)(Size.Z)), Color.White * 0.3f, 0, Vector2.Zero, 4, SpriteEffects.None, 5999);
            spriteBatch.DrawString(Game1.font0b, "Wish\nWell", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Wish\nWell") / 2, 3, SpriteEffects.None, 5999.1f);
        }
    }
}
