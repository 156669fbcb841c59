/*
 * Places a rolled-up rope ladder, snapped to the tile grid, that unrolls when struck by a sword or
 * boomerang. The hit starts a frame animation that Update advances, and records the ladder as
 * unrolled in Perma_Objects. When the animation reaches frame 4, the ladder's cell and the one
 * below it are set to collision code 43.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class RopeLadder : LevelObject
    {

        public RopeLadder(Vector3 position)
        {
            Name = "RopeLadder";
            Position = position;
            Size = new Vector3(12f, 0f, 6f);
            Breakable = true;

            // X snaps to the centre of its cell and Z rounds to the nearest cell edge: X 150
            // becomes 160, Z 100 becomes 128.
            Position.X = ((int)position.X / 64) * 64 + 32;
            Position.Z = ((int)(position.Z + 32f) / 64) * 64;

            if (Game1.USE_TAOS) {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            } else {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            if (Frame == 0) {
                if (damageType == WeaponTypes.Sword || damageType == WeaponTypes.Boomerang) {
                    Frame = 1;

                    Game1.playSoundCue("unlock_3");
                    // The tweener timer plays the landing sound 0.5 s after the hit; it fires
                    // because Update keeps advancing the tweener.
                    tweener.Timer(0.5f, 0f).OnComplete(() => { 
                        Game1.playSoundCue("land");
                    });

                    // Records the unrolled ladder in Game1.Perma_Objects for this level, and for
                    // the overworld map also under its party variant name.
                    Game1.Perma_Objects.Add(
                             new PermaListItem(Game1.LevelName, Name, Position, 0));
                    if (Game1.LevelName == "overworld-24x16.tmx") {
                        Game1.Perma_Objects.Add(
                             new PermaListItem("overworld-24x16-party.tmx", Name, Position, 0));
                    }
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Frames 1 to 6 advance every 70 ms of time scaled by TimeDelta; the animation stops
            // on frame 7.
            if (Frame > 0 && Frame < 7) {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 70) {
                    Frame++;
                    Timer = 0;
                    if (Frame == 4) {
                        // From Position (160, 128) this gives x = 2 and y = 2, so cells [2, 2] and
                        // [3, 2] become 43.
                        int x = ((int)Position.X + 4) / 64;
                        int y = ((int)Position.Z + 4) / 64;
                        Game1.CurrentLevel.Grid_Collision[y, x] = 43;
                        Game1.CurrentLevel.Grid_Collision[y + 1, x] = 43;
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 48), Color.White, 0f, new Vector2(16f, 11f), Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float yy = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + (float)(Input.MousePosition.Y / 4);
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) {
                yy = (yy / 16f) * 16f;
            }

            // Draws the first frame at the given screen point, using its Y as the layer depth.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 48), Color.White, 0f, new Vector2(16f, 13f), Scale, SpriteEffects.None, position.Y);
        }
    }
}
