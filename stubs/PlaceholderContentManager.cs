// Stand-in for the game's missing art: a ContentManager that hands out a plain single-colour
// texture for any texture that has no built file. Everything else loads as usual.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PlaceholderContentManager : ContentManager
    {
        Texture2D white, grey;

        public PlaceholderContentManager(System.IServiceProvider services, string root) : base(services, root) { }

        public override T Load<T>(string assetName)
        {
            try
            {
                return base.Load<T>(assetName);
            }
            catch (ContentLoadException) when (typeof(T) == typeof(Texture2D))
            {
                // "square" is drawn tinted for fades and boxes, so it stays white; sprites get a
                // see-through grey so the shapes show where the art would be.
                return (T)(object)(assetName.EndsWith("square") ? Blank(ref white, Color.White) : Blank(ref grey, new Color(90, 90, 90, 150)));
            }
        }

        Texture2D Blank(ref Texture2D texture, Color colour)
        {
            if (texture == null)
            {
                GraphicsDevice device = ((IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
                texture = new Texture2D(device, 512, 512);
                Color[] data = new Color[512 * 512];
                for (int i = 0; i < data.Length; i++)
                    data[i] = colour;
                texture.SetData(data);
            }
            return texture;
        }
    }
}
