/*
 * An invisible area that, on a fixed delay, picks a random point along one of its four edges,
 * measured in 64-pixel cells. Velocity.Z holds the delay, and Timer counts elapsed milliseconds
 * toward it. The timer pauses while the player holds up an item or while any narrator or dialogue
 * lines are queued. The area is drawn as a labelled translucent square only while the object
 * editor is debugging, and as an opaque one in the editor preview.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class EnemySpawner : LevelObject
    {
        public EnemySpawner(Vector3 position)
        {
            Name = "EnemySpawner";
            Position = position;
            Velocity.X = 0;
            Velocity.Y = 1;
            Velocity.Z = 3000; //delay in MS
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
        }

        public override void onCollision(string xz, Player entity)
        {

        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                // The timer adds raw elapsed milliseconds, with no Game1.TimeDelta scaling.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > Velocity.Z)
                {
                    Timer = 0;
                    // No point is chosen once the level holds 25 or more enemies, but the timer
                    // has already reset, so the next try waits a full delay.
                    if (Game1.CurrentLevel.Enemies.Count < 25)
                    {
                        // Size counts 16-unit cells, each drawn 64 pixels wide at scale 4. A 16 by
                        // 16 spawner has one cell per side, so every pick lands at Position plus
                        // (32, 0, 32), the centre of that cell.
                        int totalX = (int)Size.X / 16;
                        int totalZ = (int)Size.Z / 16;
                        Vector3 Pos = Position + new Vector3(32, 0, 32);
                        int side = Game1.RandomNumber.Next(4);
                        if (side == 0) // Top
                        {
                            Pos.X += Game1.RandomNumber.Next(totalX) * 64;
                        }
                        else if (side == 1) //Right
                        {
                            // The right and bottom edges pin the point to the last cell column or
                            // row, while the top and left edges keep the first.
                            Pos.X += (totalX - 1) * 64;
                            Pos.Z += Game1.RandomNumber.Next(totalZ) * 64;
                        }
                        else if (side == 2) // Bottom
                        {
                            Pos.X += Game1.RandomNumber.Next(totalX) * 64;
                            Pos.Z += (totalZ - 1) * 64;
                        }
                        else if (side == 3) // Left
                        {
                            Pos.Z += Game1.RandomNumber.Next(totalZ) * 64;
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.5f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999);
                // The label is centred at Size times 2, which is half the width of the square
                // drawn at scale 4.
                spriteBatch.DrawString(Game1.font0b, "Enemy\nSpawn", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2),
                    Color.Black, 0f,
                    Game1.font0b.MeasureString("Enemy\nSpawn") / 2, 3f, SpriteEffects.None, 5999.1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999);
            spriteBatch.DrawString(Game1.font0b, "Enemy\nSpawn", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2),
                    Color.Black, 0f,
                    Game1.font0b.MeasureString("Enemy\nSpawn") / 2, 3f, SpriteEffects.None, 5999.1f);
        }
    }
}
