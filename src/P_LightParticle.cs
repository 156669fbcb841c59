/*
 * A glow that swells, shrinks and then ends: the constructor starts one Glide tween that grows
 * Scale and Alpha, plays it back reversed and then calls killThis; Update advances it, Draw leaves
 * the particle transparent, and Draw_Lights paints the glow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;

namespace BlossomTales2
{
    public class P_LightParticle : Particle
    {

        public P_LightParticle (Vector3 position, Vector3 size, Color colour, float myScale = 4f, string Movement = "Default")
        {
            Position = position;
            Velocity = new Vector3 (0, 0, 0);
            Colour = colour;
            Size = size;
            Scale = 0;
            Alpha = 0;
            Zdepth = Game1.RandomFloat (500, 1000, 500);

            // Next(20, 30) gives a target scale from 20 to 29; Reflect with Repeat(1) runs the
            // tween forward and then backward before OnComplete fires.
            tweener.Tween (this, new { Scale = Game1.RandomNumber.Next (20, 30), Alpha = 1 }, Game1.RandomFloat (100, 150, 1000), 0f).Reflect ().Repeat (1).OnComplete (killThis);
        }

        public override void Update (GameTime gameTime)
        {
            tweener.Update ((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Velocity starts at zero, so the glow stays where it was made unless Velocity is
            // changed.
            Position += Velocity;
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            // Multiplying Colour by 0 draws the particle fully transparent in the normal pass.
            spriteBatch.Draw (Game1.square, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (0, 0, (int)Size.X, (int)Size.Z), Colour * 0, 0, new Vector2 (Size.X / 2, Size.Z / 2), Scale, SpriteEffects.None, Position.Z);
        }

        public override void Draw_Lights (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.square, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2 (Size.X / 2, Size.Z / 2), Scale, SpriteEffects.None, 0);
        }

        public void killThis ()
        {
            Alive = false;
        }

    }
}
