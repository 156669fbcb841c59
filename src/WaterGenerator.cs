/*
 * A rotatable emitter that, while on and not standing in a water cell, launches a P_WaterTile
 * particle every fourth update in the direction set by Frame. Each update it checks again whether
 * it is underwater, which stops players and enemies from colliding with it. It also removes
 * overlapping water tiles that still collide and whose Rotation differs from its Frame. Draw
 * rotates both layers by Frame quarter turns, so direction, filtering and visuals all follow that
 * one value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class WaterGenerator : LevelObject
    {
        /// <summary>
        /// Set again from the collision grid at the start of each update, before emission and
        /// collision read it.
        /// </summary>
        private bool underwater = false;
        /// <summary>
        /// Turns off emission only; the tile filter and collision still work while off.
        /// </summary>
        public bool on = true;

        public WaterGenerator(Vector3 position)
        {
            Name = "WaterGenerator";
            Position = position;
            Size = new Vector3(16, 16, 16);
            Collidable = true;
            PlayerSlideOff = false;
            Enemy_Collidable = true;

            Row = 0;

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
            // While underwater the generator is not solid to the player.
            if (!underwater)
                base.onCollision(xz, entity);
        }

        public override void onCollision(string xz, Enemy enem)
        {
            if (!underwater)
                base.onCollision(xz, enem);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            underwater = false;
            // Position maps to 64-unit cells; integer division truncates toward zero, so X = -10
            // still lands in column 0, and only cells inside the level are read.
            int xzGridX = (int)Position.X / 64;
            int xzGridY = (int)Position.Z / 64;

            if (xzGridX > -1 && xzGridY > -1 && xzGridX < Game1.CurrentLevel.Width && xzGridY < Game1.CurrentLevel.Height)
            { 
                if (Game1.CurrentLevel.Grid_Collision[xzGridY, xzGridX] == 21)
                    underwater = true;
            }

            if (!underwater && on)
            {
                // Timer counts updates here, not milliseconds: it resets after passing 3, so one
                // tile is emitted every fourth update.
                Timer += 1;

                if (Timer > 3)
                {
                    Timer = 0;

                    // Frame 0 sends the tile toward -Z, 1 toward +X, 2 toward +Z and 3 toward -X
                    // at speed 4; any other Frame emits nothing.
                    if (Frame == 0)
                        Game1.Particles.Add(new P_WaterTile(Position, new Vector3(0, 0, -4)));
                    else if (Frame == 1)
                        Game1.Particles.Add(new P_WaterTile(Position, new Vector3(4, 0, 0)));
                    else if (Frame == 2)
                        Game1.Particles.Add(new P_WaterTile(Position, new Vector3(0, 0, 4)));
                    else if (Frame == 3)
                        Game1.Particles.Add(new P_WaterTile(Position, new Vector3(-4, 0, 0)));
                }
            }

            Rectangle rect = GetRectangle();

            // Overlapping water tiles with ignoreColl below 1 survive only if their Rotation
            // equals this Frame.
            for (int i = 0; i < Game1.Particles.Count; ++i)
            {
                if (Game1.Particles[i] is P_WaterTile && ((P_WaterTile)Game1.Particles[i]).ignoreColl < 1)
                {
                    Rectangle prect = Game1.Particles[i].GetRectangle();
                    if (rect.Intersects(prect))
                    {
                        if (Game1.Particles[i].Rotation != Frame)
                            Game1.Particles[i].Alive = false;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Both layers turn by Frame × 90° about the same origin and use fixed layer depths, so
            // their order does not depend on position.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 18), Color.White, Frame * (float)(Math.PI / 2), new Vector2(8, 12), 4, SpriteEffects.None, 2.43f);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 16, TextureOffset.Y, 16, 18), Color.White, Frame * (float)(Math.PI / 2), new Vector2(8, 12), 4, SpriteEffects.None, 3.81f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload takes depth from the camera centre, half the camera height and a
            // quarter of the mouse Y instead of from Position.
            float depth = (int)Game1.Camera.Center.Y - (Game1.CameraHeight / 2) + (Input.MousePosition.Y / 4);

            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                depth = depth / 16 * 16;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16), Color.White, 0, new Vector2(8, 8), 4, SpriteEffects.None, depth);
        }
    }
}
