/*
 * Spawns a stone tile that drops onto a floor cell and, if that cell's collision code is 36,
 * settles there and opens the cell by writing 0 into the level's collision grid. After an optional
 * start delay, Update runs three phases in turn. First the stone fades in and falls, then it lands
 * or shatters on any other cell. A landed stone waits, fades out, writes the saved code back and
 * dies. Draw shows the falling stone raised by its height with a floor shadow, and the landed
 * stone on a flat floor layer.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class RockPath : LevelObject
    {      
        public RockPath(Vector3 position, int delay = 0)
        {
            Name = "RockPath";
            Position = position;
            Size = new Vector3(16f, 16f, 16f);

            // Milliseconds to wait before anything happens; Alpha stays 0 meanwhile, so different
            // delays make stones appear one after another.
            delayTimer = delay;
            // Starting downward speed; each falling update subtracts 0.2 more until it reaches
            // -14, e.g. -11 reaches -14 after 15 updates.
            Velocity.Y = -11f;
            Alpha = 0f;
            if (Game1.USE_TAOS) {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            } else {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Collision code of the landing cell before it was overwritten with 0, written back when
        /// the stone dies.
        /// </summary>
        private int prevColl;
        private int delayTimer;
        private int lifeTimer;
        public override void Update(GameTime gameTime)
        {
            if (delayTimer > 0) {
                delayTimer -= gameTime.ElapsedGameTime.Milliseconds;

            } else {
                if (Frame > 0) {
                    lifeTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // A landed stone lasts 4000 ms, then loses 0.01 alpha per update, so the fade
                    // takes about 100 updates before the cell is restored.
                    if (lifeTimer > 4000) {
                        if (Alpha > 0) {
                            Alpha -= 0.01f;
                        } else {
                            Alive = false;
                            Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = prevColl;
                        }
                    }                  
                    
                } else {
                    if (Alpha < 1f) {
                        Alpha += 0.05f;
                    }
                    if (Position.Y > 0f) {
                        if (Velocity.Y > -14) {
                            Velocity.Y -= 0.2f;
                        }
                        Position.Y += Velocity.Y;
                    } else {
                        // Only a cell coded 36 accepts the stone; any other cell makes it break
                        // into four giblets instead.
                        if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 36) {
                            Position.Y = 0f;
                            Frame = 1;
                            prevColl = Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64];
                            Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 0;

                        } else {
                            Alive = false;
                            Position.Y = 1;
                            for (int q = 0; q < 4; q++) {
                                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 6, 5, 9), Game1.RandomNumber.Next(111, 114), true, true, 1f));
                            }
                        }          
                    }
                }
            }
        }
        private void Die()
        {
            Game1.Camera.Shake(8f, 0.95f);
            Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
            for (int i = 0; i < 4; i++)
            {
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 6, 5, 9), Game1.RandomNumber.Next(111, 114), true, true, 1f));
            }
            Alive = false;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn while the stone is 700 or more units above the floor.
            if (Position.Y < 700) {
                if (Frame > 0) {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 16), Color.White * Alpha, 0f, new Vector2(8f, 8f), 4f, SpriteEffects.None, 4f + Zdepth);
                } else {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 16), Color.White * Alpha, 0f, new Vector2(8f, 8f), 4f, SpriteEffects.None, Position.Z + Zdepth);
                    if (Position.Y > 1)
                    {
                        // The shadow sits at floor level and grows and fades with height: at Y =
                        // 200 it is scaled 6 with opacity 0.1.
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z)), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16), Color.Black * (0.3f - (Position.Y / 1000f)), 0f, new Vector2(8f, 8f), 4f + (Position.Y / 100f), SpriteEffects.None, 5f + Zdepth);
                    }
                }                
            }
        }

    }
}
