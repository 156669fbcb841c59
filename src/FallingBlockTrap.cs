/*
 * A ceiling block that stays hidden until the player comes near, then drops at a constant random
 * speed and shatters on the ground, damaging the player within its impact square. Position.Y
 * doubles as state: 801 means armed and waiting, 800 down to 1 means falling, and below 1 triggers
 * Die, which adds smoke and debris and clears Alive. It borrows the FallingBlock sprite sheet and
 * picks one of two block frames at random. Draw hides the block until it starts falling.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class FallingBlockTrap : LevelObject
    {
        /// <summary>
        /// Each trap falls at 10, 11 or 12 units per scaled frame, chosen once when the trap is
        /// created.
        /// </summary>
        int speed = Game1.RandomNumber.Next(10, 13);
        public FallingBlockTrap(Vector3 position)
        {
            Name = "FallingBlockTrap";
            Position = position;
            Position.Y = 801;
            Size = new Vector3(14, 16, 6);
            Health = 3;
            Frame = Game1.RandomNumber.Next(2);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets["FallingBlock.png"];
            else
                Sprite = Game1.content.Load<Texture2D>(@"Sprites/LevelObjects/FallingBlock");
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                if (Position.Y == 801)
                {
                    // The trap triggers only when the block's whole rectangle lies inside a 200 by
                    // 200 square centred on the player, not when the two merely overlap.
                    Rectangle rec = new Rectangle((int)Game1.player.Position.X - 100, (int)Game1.player.Position.Z - 100, 200, 200);
                    Rectangle r = GetRectangle();
                    if (rec.Contains(r))
                    {
                        Position.Y = 800;
                        Game1.playSoundCue("blank036");
                    }
                }
                else if (Position.Y > 0)
                {
                    Position.Y -= speed * Game1.TimeDelta;
                    // Clamping to 0 lets the check below fire in this same Update.
                    if (Position.Y < 0) Position.Y = 0;
                }
                if (Position.Y < 1)
                {
                    Die();
                    Rectangle rec = Game1.player.GetRectangle();
                    // The hit square is 128 by 128 around the landing point.
                    Rectangle r = new Rectangle((int)Position.X - 64, (int)Position.Z - 64, 128, 128);
                    if (rec.Intersects(r))
                    {
                        Game1.player.DamageMe(Position, 1, 8, false);
                    }
                }
            }
        }

        void Die()
        {
            Game1.Camera.Shake(10, 0.95f);
            Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
            Game1.playSoundCue("poof");
            for (int i = 0; i < 4; i++)
            {
                Game1.Particles.Add(new Giblet(Position, new Vector3(Game1.RandomFloat(-700, 700, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(300, 305), true, true, 1f));
            }
            Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The block and its shadow are drawn only once Y drops below 800. The shadow's alpha,
            // 0.7 minus Y/1000, stays at or below zero until Y falls under 700, and its scale, 4
            // plus Y/75, shrinks from about 14.7 to 4 as the block falls.
            if (Position.Y < 800)
            {
                //sprite
                spriteBatch.Draw(
                    Sprite,
                    new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32),
                    Color.White, 0, new Vector2(16, 25), 4,
                    SpriteEffects.None, Position.Z + Zdepth);
                //shadow
                spriteBatch.Draw(
                    Sprite,
                    new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(TextureOffset.X + 64, TextureOffset.Y, 32, 32),
                    Color.White * (0.7f - Position.Y / 1000), 0, new Vector2(16, 25), 4 + Position.Y / 75,
                    SpriteEffects.None, 5 + Zdepth);
            }
            // The debug view also draws the block at ground level, which shows its landing spot in
            // the editor.
            if (Game1.objectEditor.debugging)
            {
                //sprite
                spriteBatch.Draw(
                    Sprite,
                    new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32),
                    Color.White, 0, new Vector2(16, 25), 4,
                    SpriteEffects.None, Position.Z + Zdepth);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Layer depth tracks the cursor's world Y, which is the camera centre minus 360 plus
            // the mouse Y.
            float y = ((int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y);
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.LeftControl))
                y = (y / 64) * 64;
            y = (y / 4) * 4;
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32),
                Color.White, 0, new Vector2(16, 25), 4,
                SpriteEffects.None, y);
        }
    }
}
