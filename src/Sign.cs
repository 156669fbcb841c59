/*
 * An invisible trigger that lets the player read a dialogue line by facing it and pressing A.
 * IDNumber picks the line passed to DialogLibrary.NPC_RunLine. Velocity.X selects the button
 * prompt, and 9 turns the sign off. The sign is only drawn, as a labelled box, in debugging mode
 * or the editor preview.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;
using System.Timers;


namespace BlossomTales2
{
    public class Sign : LevelObject
    {
        public Sign(Vector3 position)
        {
            this.Name = "Sign";
            this.Position = position;
            this.Size = new Vector3(8,16,6);
            this.Collidable = true;
            this.TwoDimentional = true;

            this.TextureOffset = new Point(0, 0);
        }

        public override void onCollision(string xz, Player entity)
        {
            // Only contacts on the z axis count. Nothing happens while IDNumber is 0, Velocity.X
            // is 9, the GetItem animation is playing, or player controls are removed.
            if (xz == "z" && this.IDNumber != 0 && this.Velocity.X != 9 && Game1.player.CurrentAnimation != Player.Animations.GetItem && !Game1.player.RemovePlayerControls)
            {
                // The player must face the sign from the matching side of its centre, which is
                // Position plus Size times 2 because the box is drawn at scale 4. For example,
                // direction 2 counts only while the player's X is below that centre.
                if ((this.Position.X + (this.Size.X * 2) > Game1.player.Position.X && Game1.player.Direction == 2)
                    || (this.Position.X + (this.Size.X * 2) < Game1.player.Position.X && Game1.player.Direction == 4)
                    || (this.Position.Z + (this.Size.Z * 2) > Game1.player.Position.Z && Game1.player.Direction == 3)
                    || (this.Position.Z + (this.Size.Z * 2) < Game1.player.Position.Z && Game1.player.Direction == 1))
                {
                    // Velocity.X 0 and 1 both show the dialogue prompt and 2 shows the open
                    // prompt. Other values show no prompt, but A still reads the line.
                    if (this.Velocity.X == 0)
                    {
                        Game1.player.ShowDialogButton = true;
                    }
                    else if (this.Velocity.X == 1)
                    {
                        Game1.player.ShowDialogButton = true;
                    }
                    else if (this.Velocity.X == 2)
                    {
                        Game1.player.ShowOpenButton = true;
                    }
                    // A is ignored while noDialogBuffer is 1 or more.
                    if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1)
                    {
                        //READ IT
                        if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
                        {
                            // A shield or bow pose is cleared before the dialogue starts.
                            Game1.player.ClearPlayer();
                        }
                        DialogLibrary.NPC_RunLine(-1, this.IDNumber, new Vector2((int)this.Position.X, (int)this.Position.Z));
                    }
                }
            }
            
        }
        

        public override void Update(GameTime gameTime)
        {
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // In debugging mode the sign is drawn as a translucent box at its collision size times
            // 4, with a label.
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White * .9f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 4.55f);
                spriteBatch.DrawString(Game1.font0b, "Sign", new Vector2((int)this.Position.X, (int)this.Position.Z) + new Vector2(this.Size.X * 1, this.Size.Z * 1), Color.Black, 0f, Game1.font0b.MeasureString("Sign") / 2f, 2f, SpriteEffects.None, 5999.1f);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The editor preview draws the same box and label at the given screen position, at
            // depth 5999.
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Sign", new Vector2((int)position.X, (int)position.Y) + new Vector2(this.Size.X * 1, this.Size.Z * 1), Color.Black, 0f, Game1.font0b.MeasureString("Sign") / 2f, 2f, SpriteEffects.None, 5999.1f);
        }

    }
}
