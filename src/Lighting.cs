/*
 * Draws one additive light pass in world space: every light source reachable through Game1 draws
 * its glow inside a single SpriteBatch Begin/End pair that uses the camera transform. Level
 * lights, level objects, enemies, particles, projectiles, puppets, the player, the fade controller
 * and the light editor draw in that order, followed by an optional debug overlay. When
 * TakingScreensTimer equals 3, the enemy, projectile and player lights are left out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class Lighting
    {
        public Lighting()
        {

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Additive blending adds each sprite's colour to what is already there, so overlapping
            // lights brighten each other. Deferred sorting keeps the call order, and nothing
            // reaches the screen until End.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
            for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
            {
                Game1.CurrentLevel.Lights[i].Draw(spriteBatch);
            }
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                Game1.CurrentLevel.LevelObjects[i].Draw_Lights(spriteBatch);
            }

            if (Game1.TakingScreensTimer != 3)
            {
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    Game1.CurrentLevel.Enemies[i].Draw_Lights(spriteBatch);
                }
            }
            for (int i = 0; i < Game1.Particles.Count; i++)
            {
                Game1.Particles[i].Draw_Lights(spriteBatch);
            }
            if (Game1.TakingScreensTimer != 3)
            {
                for (int i = 0; i < Game1.Projectiles.Count; i++)
                {
                    Game1.Projectiles[i].Draw_Lights(spriteBatch);
                }
            }
            // The two checks are independent, so one puppet may draw itself as a light and also
            // draw its attached lights.
            foreach (Puppet p in Game1.LOPuppets)
            {
                if (p.IsLight == true)
                {
                    p.Draw(spriteBatch);
                }

                if (p.hasLight == true)
                {
                    p.DrawLights(spriteBatch);
                }
            }
            if (Game1.TakingScreensTimer != 3)
            {
                Game1.player.Draw_Lights(spriteBatch);
            }


            Game1.fadeController.Draw_Lights(spriteBatch);
            Game1.lightEditor.Draw(spriteBatch);


            // The overlay appears only while the editor is debugging and the level is dark. It
            // places two translucent rectangles relative to the camera centre, and the first is
            // scaled by 4.
            if (Game1.lightEditor.debugging == true && Game1.Dark_Level > 0)
            {
                spriteBatch.Draw(Game1.square, Game1.Camera.Center + new Vector2(440, -360), new Rectangle(0, 0, 160, 600), Color.White * 0.4f, 0, new Vector2(0), 4, 0, 1);
                spriteBatch.Draw(Game1.square, Game1.Camera.Center - new Vector2(640, 360), new Rectangle(0, 0, 160, 400), Color.White * 0.4f, 0, new Vector2(0), 1, 0, 1);
            }

            spriteBatch.End();
        }
        public Vector2 AngleToVector(float angle)
        {
            // An angle of 0 gives (0, -1), pointing up on screen, and π/2 gives (1, 0).
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }
    }
}
