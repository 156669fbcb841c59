/*
 * Fills the castle exterior with a scrolling cloud layer: Init lays cloud puppets on a jittered
 * grid, Update drifts each one left and wraps it back past the right edge, and Draw renders the
 * puppets itself, all mirrored horizontally.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class CS_CastleOutside : CutScene
    {
        List<Puppet> clouds = new List<Puppet>();

        public CS_CastleOutside()
        {
            Init();
        }

        public override void Init()
        {
            focusCam = false;
            // Grid step is 7 tiles in X and 5 in Z at 64 pixels per tile, with a jitter of -12 to
            // 11 from Next; the ranges reach 13 tiles past the width and 4 past the height.
            for (int i = 0; i < Game1.CurrentLevel.Width + 13; i += 7)
            {
                for (int j = 0; j < Game1.CurrentLevel.Height + 4; j += 5)
                {
                    int randomGenX = Game1.RandomNumber.Next(-12, 12);
                    int randomGenZ = Game1.RandomNumber.Next(-12, 12);

                        Puppet cl = new Puppet("cloudNormal", new Vector3((i * 64) + randomGenX, 0.0f, (j * 64) + randomGenZ));
                        cl.play("idle", "none", "none");
                        // Depth grows with Z first, then X: a cloud at (448, 320) gets 0.032 +
                        // 0.00448 = 0.03648.
                        cl.Zdepth = (cl.getPosition().Z / 10000.0f) + (cl.getPosition().X / 100000.0f);
                        puppets.Add(cl);

                        // Clouds in the last row get 10 added to their depth.
                        if (j + 5 >= Game1.CurrentLevel.Height + 4)
                        {
                            cl.Zdepth += 10.0f;
                        }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            foreach (Puppet c in puppets)
            {
                // A fixed 0.5 per Update call, not scaled by elapsed time.
                c.myX -= 0.5f;

                // Wraps once fully off the left: with a 64-wide frame and level width 20, it jumps
                // below -128 to 26 * 64 + 128 = 1792.
                if (c.myX < -c.FrameSize.X * 2)
                {
                    c.myX = ((Game1.CurrentLevel.Width + 6) * 64) + (c.FrameSize.X * 2);
                }
            }
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            foreach (Puppet p in puppets)
            {
             // Position is truncated to whole pixels; the source rectangle takes column Frame and
             // row Row from the sheet's texture offset.
             spriteBatch.Draw(p.Sprite, new Vector2((int)p.myX, (int)p.myZ), new Rectangle(p.TextureOffset.X + (p.Frame * p.FrameSize.X), 
                    p.TextureOffset.Y + (p.Row* p.FrameSize.Y), p.FrameSize.X, p.FrameSize.Y), Color.White,
                            0.0f, p.Center, p.Scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally, p.Zdepth);
            }
        }
    }
}
