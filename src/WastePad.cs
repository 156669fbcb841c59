/*
 * A floor pad that resets the player when stepped on. It stays harmless until the player's
 * position has once been outside its rectangle. After that, a player collision whose position lies
 * inside its inset area plays a sound, shakes the camera, spawns light and particle effects, and
 * flashes the screen. It then calls the player's reset with this pad's IDNumber. Update only
 * tracks the first step-off.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class WastePad : LevelObject
    {
        /// <summary>
        /// Starts false, so a player standing on the pad at creation is not reset. It is set once
        /// and never cleared here.
        /// </summary>
        public bool hasSteppedOff;

        public WastePad(Vector3 position)
        {
            Name = "WastePad";
            Position = position;
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
            Velocity = new Vector3(0, 0, 0);
          

            if (Game1.USE_TAOS == false)
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
            else // Game1.USE_TAOS == true
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            if (hasSteppedOff == true)
            {
                // The trigger area is the 64 by 64 drawn area shrunk by 8 units on each side,
                // giving 48 by 48. A pad at X 100 triggers for player X 108 through 155.
                Rectangle me = new Rectangle((int)Position.X + 8, (int)Position.Z + 8, (int)Size.X * 4 - 16, (int)Size.Z * 4 - 16);
    
                // The player position is truncated to whole units, and the player field tested on
                // this line must also be 0.
                if (me.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) == true && Game1.player.StupidFuckingReseting == 0)
                {
                    Game1.playSoundCue("blank126");
                    Game1.Camera.Shake(12, 0.98f);
                    Game1.makeLightOrb(Game1.player.Position, 10, 0.3f, 0, 4);
                    Game1.makeParticleExplosion(Game1.player.Position, Color.White, 50, 30, 0.5f);
                    Game1.fadeController.flashScreen_Lights(Color.White, null, 0);
                    Game1.player.DoStupidFuckingReset(IDNumber);
                }
            }
        }
        
        public override void Update(GameTime gameTime)
        {
            if (hasSteppedOff == false)
            {
                Rectangle me = GetRectangle();
                // Step-off uses GetRectangle rather than the inset area, so the player must leave
                // the pad's full rectangle.
                if (me.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) == false )
                {
                    hasSteppedOff = true;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at scale 4, with Frame and Row picking the 16 by 16 tile, at fixed depth
            // 2.234.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + Row * 16, 16, 16), Color.White, 0.0f, new Vector2(0, 0), 4, SpriteEffects.None, 2.234f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float draw_worldly = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
            {
                draw_worldly = (draw_worldly / 64) * 64;
            }
            draw_worldly = (draw_worldly / 4) * 4;

            // Editor preview uses the current Frame column from the first row, at depth 2.13.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + Frame*16, TextureOffset.Y, 16, 16), Color.White, 0.0f, new Vector2(0, 0), 4, SpriteEffects.None, 2.13f);
        }
    }
}
