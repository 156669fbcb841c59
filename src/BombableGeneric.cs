/*
 * Provides a breakable level object that is drawn as a 32x48 sprite frame chosen by IDNumber and
 * that turns into effects when Blowup is called. The constructor sets its collision box and its
 * image source, taking an atlas offset or a standalone texture depending on Game1.USE_TAOS. The
 * first Draw places it in the world, with depth taken from its Z coordinate. The second Draw
 * renders it at a given screen position, with a depth derived from the mouse. Blowup adds smoke, a
 * shockwave, camera shake and IDNumber-specific debris, and can also add coins or an enemy. It
 * then marks the object dead and can record it in Game1.Perma_Objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class BombableGeneric : LevelObject
    {

        public BombableGeneric(Vector3 position)
        {
            Name = "BombableGeneric";
            Position = position;
            Size = new Vector3(16, 16, 10);
            // The origin sits 39 rows down the 48-row frame, so Position lines up with a point
            // near the bottom of the image rather than its top-left corner.
            Center = new Vector2(16, 39);
            Collidable = true;
            Enemy_Collidable = true;

            Breakable = true;
            // Only one of TextureOffset or Sprite is assigned here, depending on the flag, and
            // atlas entries are looked up by Name plus ".png".
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        /// <summary>
        /// Nothing changes per frame; all of this object's state changes happen in Blowup.
        /// </summary>
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Variant 9 has its layer depth lowered by 60 compared with every other variant, which
            // changes how it sorts against objects near the same Z.
            if (IDNumber == 9)
            {
                // The frame row is IDNumber times 48 below the atlas offset, so IDNumber 2 reads
                // from 96 pixels down; scale 4 makes it 128x192 on screen, and world Z is used as
                // the screen Y.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + (IDNumber * 48), 32, 48), Color.White, 0, Center, 4, SpriteEffects.None, Position.Z - 60 + 0.102f);
            }
            else
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + (IDNumber * 48), 32, 48), Color.White, 0, Center, 4, SpriteEffects.None, Position.Z + 0.102f);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The layer depth is built from the camera's vertical center and the mouse's Y, so it
            // tracks the cursor instead of the object's own Position.
            float depthTest = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                depthTest = (depthTest /64)*64;
            }
            depthTest = (depthTest / 4) * 4;
            // Draws at the caller-supplied position rather than Position, with the same frame
            // selection as the world Draw.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + IDNumber * 48, 32, 48), Color.White, 0, Center, 4, SpriteEffects.None, depthTest);
        }

        internal void Blowup()
        {
            // Because of the break, the sound plays at most once even if several doors or chests
            // overlap this object.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is Door || Game1.CurrentLevel.LevelObjects[i] is Chest)
                {
                    if (GetRectangle().Intersects(Game1.CurrentLevel.LevelObjects[i].GetRectangle()))
                    {
                        Game1.playSoundCue("blank148");
                        break;
                    }
                }
            }
            // The smoke and the shockwave are centred 32 units above the object's Z.
            SmokePuff sp = new SmokePuff(new Vector3(Position.X-0, 0, Position.Z-32), 4, 4, false);
            sp.scaleThis(Game1.RandomFloat(4000, 6000, 1000), Game1.RandomFloat(800, 1000, 1000), true, 0, 0);
            Game1.Particles.Add(sp);
            Game1.Camera.Shake(18, 0.95f);
            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z-32), 0, 12, 0));
            // Each branch sets a debris count and a sprite frame range by IDNumber; Random.Next
            // excludes its upper bound, so IDNumber 0 gives 12 giblets using frames 244 to 252.
            // IDNumbers 5, 9 and 19 and above match no branch and get only smoke, shockwave and
            // shake.
            if (IDNumber == 0 || IDNumber == 1)
            {
                for (int i = 0; i < 12; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(244, 253), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 2 || IDNumber == 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(244, 253), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 4)
            {
                for (int i = 0; i < 5; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(260, 269), true, true);
                    g.Alpha = 2.5f;
                    // Next(4, 5) can only return 4, so every giblet of variant 4 gets the same
                    // first scale argument.
                    g.scaleThis(Game1.RandomNumber.Next(4, 5), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 6 || IDNumber == 18)
            {
                // Variant 6 throws 10 giblets and variant 18 throws 5, both from frames 260 to
                // 268.
                int gibletCount = 0;
                if (IDNumber == 6)
                {
                    gibletCount = 10;
                }
                else
                {
                    gibletCount = 5;
                }
                for (int i = 0; i < gibletCount; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(260, 269), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 7)
            {
                for (int i = 0; i < 8; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(345, 349), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 8)
            {
                for (int i = 0; i < 4; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(411, 416), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 10)
            {
                for (int i = 0; i < 5; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(565, 570), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }

                // Next(10) returns 0 to 9, so only 8 or 9 pass, a 2 in 10 chance of a coin burst.
                if (Game1.RandomNumber.Next(10) > 7)
                {
                    // The burst holds 3 to 29 coins, added to the level's objects rather than to
                    // Particles.
                    int coinCount = Game1.RandomNumber.Next(3, 30);
                    for (int i = 0; i < coinCount; i++)
                    {
                        Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, new Vector3(Game1.RandomFloat(-1000, 1000, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-800, 800, 100)), false));
                    }
                }
            }
            else if (IDNumber == 11)
            {
                for (int i = 0; i < 12; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(385, 391), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 12 || IDNumber == 13 || IDNumber == 14)
            {
                for (int i = 0; i < 3; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(665, 674), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 15 || IDNumber == 17)
            {
                // Variants 15 and 17 leave an enemy behind: a TerraOzzling at the same position,
                // with Size.Y and Row zeroed, joined to the level's enemies with a coloured
                // particle explosion.
                Alive = false;
                TerraOzzling to = new TerraOzzling(Position + new Vector3(0, 0, 0));
                to.Size.Y = 0;
                to.Row = 0;
                Game1.CurrentLevel.Enemies.Add(to);
                Game1.makeParticleExplosion(Position, new Color(0, 106, 174));
                for (int i = 0; i < 12; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(349, 359), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            else if (IDNumber == 16)
            {
                Alive = false;

                for (int i = 0; i < 12; i++)
                {
                    Giblet g = new Giblet(Position, new Vector3(Game1.RandomFloat(-1400, 1400, 100), Game1.RandomFloat(700, 1200, 100), Game1.RandomFloat(-700, 700, 100)), Game1.RandomNumber.Next(370, 378), true, true);
                    g.Alpha = 2.5f;
                    g.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0);
                    Game1.Particles.Add(g);
                }
            }
            // Every variant ends dead, whichever branch ran above.
            Alive = false;
            // The constructor sets Size.Y to 16, so this entry is made unless Size was changed
            // after construction.
            if (Size.Y == 16)
            {
                // The entry stores the level name, this object's Name and its Position.
                Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
            }
        }
    }
}
