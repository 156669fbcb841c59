/*
 * Implements a flat 32x32 breakable wall tile that is destroyed only through Blowup. It is drawn
 * from a tileset cell picked by IDNumber and turned in quarter steps by Velocity.X. Weapon hits
 * are ignored, and player collisions go to the base class. Blowup fills the wall's footprint with
 * smoke and debris, shakes the camera, marks the wall dead and records it in Perma_Objects. When
 * Row is nonzero, it also adds an entrance light facing the same way as the sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class BombableWall : LevelObject
    {
        public BombableWall(Vector3 position)
        {
            Name = "BombableWall";
            Position = position;
            // Blowup divides these sizes by 16, so the 32x32 footprint covers 2x2 grid cells.
            Size = new Vector3(32, 0, 32);
            TwoDimentional = true;
            Collidable = true;
            PlayerSlideOff = false;
            Breakable = true;
            Enemy_Collidable = true;
        }
        /// <summary>
        /// Left empty, so weapon damage never breaks the wall; only Blowup does.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {

        }
        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
        }

        public override void Update(GameTime gameTime)
        {


        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.USE_TAOS)
            {
                // The whole part of Velocity.X picks a quarter turn (1 gives 90 degrees). The
                // origin (16,16) is the cell's centre, and the +64 offset equals 16 times scale 4,
                // so the rotated sprite still covers the tile's area.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + 64, (int)Position.Z + 64), new Rectangle(1888, 1376 + IDNumber * 32, 32, 32), Color.White, (int)Velocity.X * MathHelper.PiOver2, new Vector2(16, 16), 4, SpriteEffects.None, 4.1f + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.tileset2, new Vector2((int)Position.X + 64, (int)Position.Z + 64), new Rectangle(928, 352 + IDNumber * 32, 32, 32), Color.White, (int)Velocity.X * MathHelper.PiOver2, new Vector2(16, 16), 4, SpriteEffects.None, 4.111f + Zdepth);
            }
            // In debugging mode, a "Bomb Wall" label is drawn at the tile's centre with a very
            // high layer depth.
            if (Game1.objectEditor.debugging)
            {        
                spriteBatch.DrawString(Game1.font0b, "Bomb\nWall", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Bomb\nWall") / 2, 3, SpriteEffects.None, 5999.1f);
            }
        }

        /// <summary>
        /// This overload always reads from tileset1, with no rotation and a top-left origin,
        /// whatever USE_TAOS is.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.tileset1, new Vector2((int)position.X, (int)position.Y), new Rectangle(928, 96 + IDNumber * 32, 32, 32), Color.White, 0, Vector2.Zero, 4, SpriteEffects.None, 4.111f);
        }

        internal void Blowup()
        {
            Game1.playSoundCue("blank148");
            // These divisions convert world units into 64-unit grid cells: Position (128, 256)
            // gives cell (2, 4), and the 2x2 footprint yields 4 cells, each with one smoke puff
            // and 3 giblets.
            int percentX = (int)Position.X / 64;
            int percentZ = (int)Position.Z / 64;
            int width = (int)Size.X / 16;
            int height = (int)Size.Z / 16;
            for (int y = percentZ; y < percentZ + height; y++)
            {
                for (int x = percentX; x < percentX + width; x++)
                {
                    // Size.X*2 and Size.Z*2 are 64, so each puff lands at x*64+32 and y*64+96.
                    SmokePuff sp = new SmokePuff(new Vector3((x * 64) + Size.X * 2 - 32, 0, (y * 64) + Size.Z * 2 + 32), 4, 4, false);
                    sp.scaleThis(Game1.RandomFloat(4000, 6000, 1000), Game1.RandomFloat(800, 1000, 1000), true, 0, 0);
                    Game1.Particles.Add(sp);
                    for (int i = 0; i < 3; i++)
                    {
                        // Debris frames step by 20 per IDNumber starting at 400 for IDNumber 2, so
                        // IDNumber 3 uses frames 420 to 424.
                        Game1.Particles.Add(new Giblet(new Vector3((x * 64) + Size.X * 2 - 32, 0, (y * 64) + Size.Z * 2 + 32), new Vector3(Game1.RandomFloat(-700, 700, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-700, 700, 100)), 400 + (IDNumber - 2) * 20 + Game1.RandomNumber.Next(5), true, true));
                    }
                }
            }
            
            Game1.Camera.Shake(40, 0.958f);
            Alive = false;
            Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
            if (Row!=0)
            {
                Light l = LightTypes.ReturnTile("light-entrance-55x42");
                l.position = new Vector2(Position.X - 48, Position.Z + 32);
                // The light's rotation is the sprite's quarter-turn angle converted to degrees, so
                // Velocity.X 1 gives 90.
                l.rotation = MathHelper.ToDegrees((int)Velocity.X*MathHelper.PiOver2);
                Game1.CurrentLevel.Lights.Add(l);
            }
        }
    }
}
