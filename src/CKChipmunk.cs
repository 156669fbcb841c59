/*
 * Decorative chipmunk that idles by flipping between two animation frames and shows a staring
 * frame while the player is near its row or has just left it; Update keeps both timers and Draw
 * only reads them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CKChipmunk : LevelObject
    {
        int stare;

        public CKChipmunk(Vector3 position)
        {
            Name = "CKChipmunk";
            Position = position;
            Size = new Vector3(6, 6, 6);

            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 13);
            // The random Zdepth is added to the draw depth, so chipmunks on the same Z get
            // differing layer offsets; the idle cycle starts on frame 2.
            Zdepth = Game1.RandomFloat(0, 999, 1000); Frame = 2;
            if (Position.X > Game1.CurrentLevel.Width * 32) { Se = SpriteEffects.FlipHorizontally; }
            
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
        }

        public override void Update(GameTime gameTime)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 1700)
            {
                Timer = 0;
                if (Frame == 2) Frame = 3; else if (Frame == 3) Frame = 2;
            }

            // While the player's Z is below Position.Z + 32, stare is pinned at 1; once the player
            // leaves, it counts scaled milliseconds and clears after passing 1000, so the stare
            // lingers about a second.
            if (Game1.player.Position.Z < Position.Z + 32) stare = 1;
            else if (stare > 0) stare += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (stare > 1000) stare = 0;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            int f = Frame;
            if (stare > 0) f = 1;

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(
                TextureOffset.X + f * FrameSize.X, 
                TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, Scale,
                Se, Position.Z + Zdepth);
        }
    }
}
