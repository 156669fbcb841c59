/*
 * A flat 16 by 16 zone heals the player while the player's rectangle overlaps it. Each time the
 * zone's own Timer passes 200 ms, the player gains one health point, up to MaxHealth. Each update
 * first scans the current level, and the zone counts only while every other HealthRegenBox there
 * has a Timer of zero. So when zones overlap, the first one updated takes the healing and the
 * others keep resetting. The zone is drawn only as a translucent labelled square: in the object
 * editor's debug mode, or as a preview at a given screen position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class HealthRegenBox : LevelObject
    {

        public HealthRegenBox(Vector3 position)
        {
            Name = "HealthRegenBox";

            Position = position;

            // Draw scales the Size.X by Size.Z source square by 4, so this covers 64 by 64 pixels.
            Size = new Vector3(16, 0, 16);

            TwoDimentional = true;

            Collidable = true;


        }
        /// <summary>
        /// Left empty because healing is driven from Update's rectangle test.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            
        }
        public override void Update(GameTime gameTime) 
        {
            Rectangle HealthRegenRec = GetRectangle();
            Rectangle PlayerRec = Game1.player.GetRectangle();

            
            if (HealthRegenRec.Intersects(PlayerRec))
            {
               
                //we first need to check to see if another health regen box is with this area
                //because if both are colliding with the player, only one should actually do anything.

                bool healthregenbox_time_overlap = false;

                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is HealthRegenBox)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            // A nonzero Timer means that zone is currently counting for the
                            // player, because zones that aren't touching the player reset to zero
                            // every update.
                            if (Game1.CurrentLevel.LevelObjects[i].Timer != 0)
                            {
                                healthregenbox_time_overlap = true;
                            }
                        }
                    }
                }

                //if another health regen box is not active on the same 'tile'
                //then give the player one health point every 200 ms.
                if (healthregenbox_time_overlap == false)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;

                    // At about 16 ms per frame, the Timer reaches 208 on the thirteenth frame and
                    // a point is given.
                    if (Timer > 200)
                    {
                        Timer = 0;

                        if (Game1.player.Health < Game1.player.MaxHealth)
                        {
                            // When this heal fills the last missing point, the hearts flash.
                            if (Game1.player.Health == Game1.player.MaxHealth - 1)
                            {
                                Game1.Gui.FlashHearts();
                                Game1.Gui.FlashHeartsTimer = 900;
                            }

                            Game1.player.Health++;
                            Game1.playSoundCue("heart");
                        }
                    }
                }
                else //another health regen box is overlapping it.
                {
                    // Yielding zones hold zero so they don't block the active zone in its own
                    // scan.
                    Timer = 0;
                }
            }
            else
            {
                // Leaving the zone resets the count, so a re-entry waits a full 200 ms again.
                Timer = 0;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging == true)
             {
                     spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * .3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5997f);
                     // The offset Size * 2 is half of the scaled 64-pixel square, so the centred
                     // label sits in its middle, on a slightly higher layer than the square.
                     spriteBatch.DrawString(Game1.font0b, "Health\nRegen", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0f, Game1.font0b.MeasureString("Health\nRegen") / 2, 3f, SpriteEffects.None, 5999.1f);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor preview at a screen position, with the same square and label as debug mode.
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * .3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Health\nRegen", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0f, Game1.font0b.MeasureString("Health\nRegen") / 2, 3f, SpriteEffects.None, 5999.1f);
        }
    }
}
