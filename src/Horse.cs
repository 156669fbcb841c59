/*
 * Shows a non-hostile animal that plays a four-frame loop in place. CanAttack always returns
 * false. Update only advances the tweener and the frame counter; it never moves the horse or calls
 * BaseUpdate. Draw cuts FrameSize-sized frames from the sheet around Center. The horse is not
 * saved to the map.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class Horse : Enemy
    {


        public Horse(Vector3 position)
        {

            Name = "Horse";
            Position = position;
            StartPosition = position;

            Size = new Vector3(12, 8, 8);
            // Each frame is 31×22, and the draw origin is at (14,16).
            FrameSize = new Point(31, 22); //Look up center should be the middle of the spriteframe, but not at the horses hooves
            Center = new Vector2(14, 16);


            SaveToMap = false;

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override bool CanAttack()
        {
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener gets unscaled seconds, while the frame timer below is scaled by
            // TimeDelta.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Frames 0 to 3 advance every 150 ms.
            if (Timer > 150)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3)
                {
                    Frame = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {


            // Screen Y is Z minus height; the frame column steps by FrameSize.X from the texture
            // offset.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - ((int)Position.Y))), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + Zdepth);

        }
    }
}
