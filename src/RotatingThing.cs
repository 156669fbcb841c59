/*
 * Runs a hazard that swings a chain around a fixed base. Update advances an angle each tick and
 * tests 24-pixel squares along the arm against the player. Draw renders the base, the chain links
 * and the tip at that same angle. Velocity is used as settings rather than motion: X times Y is
 * the degrees added per tick, and Z is the number of links, which also sets the arm length.
 * Animation, turning and damage all pause while the player holds up an item or either dialogue
 * queue has lines.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class RotatingThing : LevelObject
    {
        /// <summary>
        /// Current arm angle in degrees. It grows without bound and is converted to radians
        /// wherever it is used.
        /// </summary>
        public float rotation = 0;
        public int rotateTimer;
        public Vector2 rotateVector = new Vector2(0);
        public RotatingThing(Vector3 position) 
        {
            Name = "RotatingThing";
            Position = position;
            // Read as settings: X*Y gives 1 degree per update, and Z gives 2 links.
            Velocity = new Vector3(1, 1, 2);
            Size = new Vector3(14, 0, 8);
            Collidable = true;
            Enemy_Collidable = true;
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                // Frame cycles from 0 to 3, advancing once more than 40 ms have built up.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 40)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                    }
                }
                rotation += Velocity.Y * Velocity.X;
                Rectangle playerRect = Game1.player.GetRectangle();
                Rectangle linkRect = new Rectangle();

                // Checks squares at 50-pixel steps short of the link span. With Z = 2 the bound is
                // 40 + 48 = 88, so only distance 50 is tested.
                for (int distance = 50; distance < 40 + (24 * ((int)Velocity.Z)); distance += 50)
                {
                    rotateVector = new Vector2((int)Position.X, (int)Position.Z) + (AngleToVector(MathHelper.ToRadians(rotation)) * distance);
                    linkRect = new Rectangle((int)rotateVector.X - 12, (int)rotateVector.Y - 12, 24, 24);
                    if (linkRect.Intersects(playerRect))
                    {
                        // Damage is dealt from the base position, not from the hit point. DamageMe
                        // is called once for each overlapping square, so one update can call it
                        // more than once.
                        Game1.player.DamageMe(Position, 1, 8f,false);
                    }
                }
                // A separate check sits at the tip, 40 + 24*Z + 15 = 103 pixels out for Z = 2.
                // This is the same distance as the end piece in Draw.
                rotateVector = new Vector2((int)Position.X, (int)Position.Z) + (AngleToVector(MathHelper.ToRadians(rotation)) * (40 + (24 * ((int)Velocity.Z))+15));
                linkRect = new Rectangle((int)rotateVector.X - 12, (int)rotateVector.Y - 12, 24, 24);
                if (linkRect.Intersects(playerRect))
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, 14, 21), Color.White, 0f, new Vector2(7, 16), 4f, SpriteEffects.None, Position.Z - 16);
            // Link i sits 40 + 24*i pixels from a pivot 32 pixels above the base. Each link gets a
            // 30% black shadow 24 pixels lower, sorted 32 behind it.
            for(int i=0;i<(int)Velocity.Z;i++)
            {
                Vector2 spinVector = new Vector2((int)Position.X, (int)Position.Z-32) + (AngleToVector(MathHelper.ToRadians(rotation)) * (40 + (24 * i)));
                spriteBatch.Draw(Sprite, spinVector, new Rectangle(TextureOffset.X + 15, TextureOffset.Y , 8, 7), Color.White,0f,new Vector2(4,4),4f,SpriteEffects.None,spinVector.Y);
                spriteBatch.Draw(Sprite, spinVector + new Vector2(0, 24), new Rectangle(TextureOffset.X + 15, TextureOffset.Y, 8, 7), Color.Black*0.3f, 0f, new Vector2(4, 4), 4f, SpriteEffects.None, spinVector.Y - 32);

            }
            // The tip ball sits 15 pixels beyond where the next link would be.
            Vector2 endSpin = new Vector2((int)Position.X, (int)Position.Z - 32) + (AngleToVector(MathHelper.ToRadians(rotation)) * (40 + ((24*(int)Velocity.Z))+15));
            spriteBatch.Draw(Sprite, new Vector2((int)endSpin.X, (int)endSpin.Y), new Rectangle(TextureOffset.X + 24, TextureOffset.Y, 16, 15), Color.White, 0f, new Vector2(8, 8), 4f, SpriteEffects.None, endSpin.Y);
            spriteBatch.Draw(Sprite, new Vector2((int)endSpin.X, (int)endSpin.Y+24), new Rectangle(TextureOffset.X + 24, TextureOffset.Y, 16, 15), Color.Black*0.3f, 0f, new Vector2(8, 8), 4f, SpriteEffects.None, endSpin.Y-32);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (((float)(int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y);
            if ((Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)))
            {
                depth = (depth / 0x40) * 0x40;
            }
            depth = (depth / 4) * 4;
            // Draws only the base frame at the given screen position, with a fixed layer depth of
            // 5.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X,(int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 14, 21), Color.White, 0, new Vector2(7, 17), 4f, SpriteEffects.None, 5);
        }
    }
}
