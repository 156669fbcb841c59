// Stand-in for the effect compiler (mgfxc needs Wine here): packs the game's two pixel shaders,
// written in GLSL, into MonoGame's OpenGL effect format and creates the Effect from those bytes.
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public static class EffectWriter
    {
        const string Header = "#ifdef GL_ES\nprecision mediump float;\nprecision mediump int;\n#endif\n" +
            "varying vec4 vFrontColor;\nvarying vec4 vTexCoord0;\nuniform sampler2D ps_s0;\n";

        /// <summary>
        /// Multiplies the scene by its lightMask texture on top of full light: where the mask is
        /// black the scene stays as drawn (darkness is drawn into the scene itself), lights
        /// brighten it, twice as much in a dark level (Dark_Level 1).
        /// </summary>
        public static Effect Lighting(GraphicsDevice device)
        {
            string shader = Header + "uniform sampler2D ps_s1;\nvoid main() {\n" +
                "vec4 c = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;\nvec4 m = texture2D(ps_s1, vTexCoord0.xy);\n" +
                "gl_FragColor = vec4(c.rgb * (vec3(1.0) + m.rgb * float(DARK + 1)), c.a);\n}\n";
            return Build(device, 1, new[] { shader.Replace("DARK", "0"), shader.Replace("DARK", "1") }, true, false);
        }

        /// <summary>
        /// Blends the scene toward grey by param1 (0 keeps the colour, 1 is fully grey).
        /// </summary>
        public static Effect Saturation(GraphicsDevice device)
        {
            string shader = Header + "uniform vec4 ps_uniforms_vec4[1];\nvoid main() {\n" +
                "vec4 c = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;\nfloat g = dot(c.rgb, vec3(0.299, 0.587, 0.114));\n" +
                "gl_FragColor = vec4(mix(c.rgb, vec3(g), ps_uniforms_vec4[0].x), c.a);\n}\n";
            return Build(device, 2, new[] { shader }, false, true);
        }

        /// <summary>
        /// Writes one technique with a pass per pixel shader. Parameter 0 is the hidden sprite
        /// texture; then either the lightMask texture or the float param1.
        /// </summary>
        static Effect Build(GraphicsDevice device, int key, string[] shaders, bool lightMask, bool param1)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(Encoding.ASCII.GetBytes("MGFX"));
            w.Write((byte)10);
            w.Write((byte)0);
            w.Write(key);
            // Constant buffers: param1 lives in ps_uniforms_vec4.
            w.Write(param1 ? 1 : 0);
            if (param1)
            {
                w.Write("ps_uniforms_vec4");
                w.Write((short)16);
                w.Write(1);
                w.Write(1);
                w.Write((ushort)0);
            }
            w.Write(shaders.Length);
            foreach (string glsl in shaders)
            {
                byte[] code = Encoding.ASCII.GetBytes(glsl);
                w.Write(false);
                w.Write(code.Length);
                w.Write(code);
                w.Write((byte)(lightMask ? 2 : 1));
                WriteSampler(w, 0, "ps_s0", 0);
                if (lightMask)
                    WriteSampler(w, 1, "ps_s1", 1);
                w.Write((byte)(param1 ? 1 : 0));
                if (param1)
                    w.Write((byte)0);
                w.Write((byte)0);
            }
            w.Write(2);
            WriteParameter(w, 1, 7, "SpriteTexture");
            if (lightMask)
                WriteParameter(w, 1, 7, "lightMask");
            else
            {
                WriteParameter(w, 2, 3, "param1");
                w.Write(0f);
            }
            w.Write(1);
            w.Write("Technique1");
            w.Write(0);
            w.Write(shaders.Length);
            for (int i = 0; i < shaders.Length; i++)
            {
                w.Write("Pass" + i);
                w.Write(0);
                w.Write(-1);
                w.Write(i);
                w.Write(false);
                w.Write(false);
                w.Write(false);
            }
            w.Write(Encoding.ASCII.GetBytes("MGFX"));
            return new Effect(device, stream.ToArray());
        }

        static void WriteSampler(BinaryWriter w, int slot, string name, int parameter)
        {
            w.Write((byte)0);
            w.Write((byte)slot);
            w.Write((byte)slot);
            w.Write(false);
            w.Write(name);
            w.Write((byte)parameter);
        }

        static void WriteParameter(BinaryWriter w, byte parameterClass, byte type, string name)
        {
            w.Write(parameterClass);
            w.Write(type);
            w.Write(name);
            w.Write("");
            w.Write(0);
            w.Write((byte)1);
            w.Write((byte)1);
            w.Write(0);
            w.Write(0);
        }
    }
}
