/*
 * Plays the opening of a door that stays idle until its public unlocked flag is true, then slides
 * the door out of view row by row and removes it. Update accumulates the slide distance. Draw
 * crops the sprite's top source rows by yoff while shifting it up by the leftover ypos.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class SongDoor : LevelObject
    {
        public SongDoor(Vector3 position)
        {
            Name = "SongDoor";
            Position = position;
            Size = new Vector3(22f, 0f, 22f);

            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            Zdepth = 2.81f;
            FrameSize = new Point(22, 22);
            Center = new Vector2(0f, 0f);
            if (Game1.USE_TAOS) {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            } else {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
        }
        public bool unlocked = false;
        public bool hasPlayedOpenSfx = false;
        private int yoff = 0;
        private float yvel = -2f;
        private float ytot = 0f;
        private float ypos = 0f;
        public override void Update(GameTime gameTime)
        {
            if (unlocked) {
                // The flag makes the shake and the sound sequence play only once.
                if (!hasPlayedOpenSfx) {
                    Game1.Camera.Shake(8f, 0.95f);
                    Game1.SControl.playSounds(new List<string>() { "blank118", "blank118", "blank118", "blank072" }, new List<int>() { 0, 200, 200, 400}, false);
                    hasPlayedOpenSfx = true;
                }

                // 88 = 22 rows * 4, the slide at which every row is cropped; then the door is
                // removed and recorded in Perma_Objects.
                if (ytot < 88f) {
                    // Speed starts at -2 and eases 1% toward 3 each update (-2 becomes -1.95), so
                    // the door holds still while speed is negative and sheds dust while it is
                    // below 0.5.
                    yvel = MathHelper.Lerp(yvel, 3f, 0.01f);

                    if ((yvel < 0.5f) && (Game1.RandomNumber.Next(10) > 5)) {
                        // Dust spawns with a 4-in-10 chance along the door's bottom edge, Size * 4
                        // = 88 pixels across and within 4 of Z + 88, matching the 4x draw scale.
                        int x = Game1.RandomNumber.Next((int)Position.X, (int)Position.X + (int)Size.X * 4);
                        int y = Game1.RandomNumber.Next((int)Position.Z + (int)Size.Z * 4 - 4, (int)Position.Z + (int)Size.Z * 4 + 4);
                        int z = Game1.RandomNumber.Next(1, 3);
                        Game1.Particles.Add(new P_Dust(new Vector3(x, 0f, y), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 50f)), new Vector3(z, 0, z), Color.White, 0, 0));
                    }
                    if (yvel >= 0f) {
                        ytot += yvel;
                        ypos += yvel;

                        // Each 4 units of slide becomes one cropped source row, since one texel
                        // covers 4 pixels at scale 4; ypos keeps the remainder for smooth motion.
                        if (ypos >= 4f) {
                            ypos -= 4f;
                            yoff += 1;
                        }
                    }
                } else {
                    Alive = false;
                    Game1.Camera.Shake(8f, 0.95f);
                    Game1.playSoundCue("blank118");        
                    Game1.Perma_Objects.Add(
                            new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)ypos), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + yoff, FrameSize.X, FrameSize.Y - yoff), Color.White, 0f, Center, 4f, SpriteEffects.None, Zdepth);
          
        }
    }
}
