/*
 * Builds a new Light from a type string whose last dash-separated segment holds its size, such as
 * "torchLight-48x48x9", with an optional frame count as the third 'x' field. In editing mode,
 * per-type settings are read from Maps/LightTypes.xml and override the parsed values. Otherwise a
 * fixed set of presets, matched by exact name, fills in fade, opacity and animation values. Either
 * way the texture is resolved last: as an offset looked up in Game1.TextureOffsets when
 * Game1.USE_TAOS is set, or else loaded through the content manager.
 */
using System;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;
using BlossomTales2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Globalization;

namespace BlossomTales2
{
    public class LightTypes
    {
        static public Light cursorTarget;

        /// <summary>
        /// Every entry ends in a size segment that ReturnTile can parse. For example,
        /// "skullDoorLight-28x36x1" gives width 28, height 36 and 1 frame, and
        /// "light-entrance-55x42" gives 55 by 42 even though its name holds a second dash.
        /// </summary>
        public static string[] lighttypes = {
                                           "radial-45x45",
	                                       "iceDoor-114x128",
                                           "bigOrbLight-228x228",
                                           "wasteTorchLight-64x64",
						                   "wasteTorch-158x158",
						                   "torchLight-48x48x9",
                                           "houseLight-48x35",
                                           "light-entrance-55x42",
                                           "fireLight-32x13",
                                           "entranceLight-58x54",
                                           "doorLight-68x47",
						                   "windowLight-26x30",
						                   "fireplaceLight-62x72",
                                           "castleWindowLight-24x47",
                                           "roseyLight-203x203",
                                           "windowGlow-64x97",
                                           "squareDoorLight-52x64",
                                           "spotLight-254x342",
                                            "firePlace-320x176",
                                            "genericSoft-32x32",
                                            "genericSoftLightOrb-64x64",
                                            "radialLight-232x201",
                                            "mireLight-101x102",
                                            "skullDoorLight-28x36x1"
        };


        /// <summary>
        /// Each call returns a fresh Light, so changes a caller makes to one light are not seen by
        /// others of the same type. The type string becomes both the light's name and, outside TAOS
        /// mode, the asset name under Sprites/Lights.
        /// </summary>
        public static Light ReturnTile(string type)
        {
            Light light = new Light();
            light.name = type;

            char[] sepChars2 = { '-' };
            // Only the last piece after splitting on '-' is used, so dashes inside the name do not
            // matter. "Overworld/houseInteriors/swords-15x15" yields "15x15".
            string[] splitType2 = type.Split(sepChars2);

            char[] sepChars3 = { 'x' };
            // If the type has no dash, the whole string is parsed as the size. A non-numeric field
            // makes Convert.ToInt32 throw FormatException, so every type passed in must end in
            // numeric 'x'-separated fields.
            string[] split = splitType2[splitType2.Length - 1].Split(sepChars3);
            // String.Split always returns at least one element, so width is always parsed. Height
            // and frame count are set only when those fields exist, and otherwise keep whatever
            // the Light constructor gave them.
            if (split.Length >= 1)
            {
                light.width = Convert.ToInt32(split[0]);
            }
            if (split.Length >= 2)
            {
                light.height = Convert.ToInt32(split[1]);
            }
            if (split.Length >= 3)
            {
                light.totalFrames = Convert.ToInt32(split[2]);
            }

            // In editing mode the XML file is loaded and parsed again on every call, so changes to
            // it show up on the next light created without a restart.
            if (Game1.EDITING_MODE)
            {
                //format new lighttypes
                XmlDocument doc3 = new XmlDocument();
                // The relative path is resolved against the process's current working directory,
                // not the content root.
                doc3.Load("Maps/LightTypes.xml");

                // Entries are taken from the children of the first child of the document's second
                // top-level node. That node order is assumed, and a file shaped differently will
                // fail on the index.
                foreach (XmlNode node in doc3.ChildNodes[1].ChildNodes[0].ChildNodes)
                {
                    // Entries are matched by their name attribute, and an entry with no child
                    // elements is skipped. A node without a name attribute, or a comment node that
                    // has no attributes, makes this line throw NullReferenceException.
                    if (node.Attributes["name"].Value.ToString() == light.name && node.ChildNodes.Count > 0)
                    {
                        // Only the first child of a matching entry is read. Each of its children
                        // is one setting, given by name and value attributes. Names not listed in
                        // the switch are ignored, and a repeated name overwrites the earlier
                        // value.
                        foreach (XmlNode childNode in node.ChildNodes[0].ChildNodes)
                        {
                            switch (childNode.Attributes["name"].Value.ToString())
                            {
                                case "height":
                                    light.height = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    break;
                                case "width":
                                    light.width = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    break;
                                // Setting both frame and startFrame makes the light begin on that
                                // frame as well as remember it.
                                case "startFrame":
                                    light.frame = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    light.startFrame = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    break;
                                case "totalFrames":
                                    light.totalFrames = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    break;
                                case "fps":
                                    light.fps = int.Parse(childNode.Attributes["value"].Value.ToString());
                                    break;
                                case "rotation":
                                    // Float values are parsed with the invariant culture, so "1.5"
                                    // reads the same on any locale. The int and byte parses use
                                    // the current culture.
                                    light.rotation = float.Parse(childNode.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
		                            break;
	                            case "doesRotate":
                                    // Convert.ToBoolean accepts "true" or "false" in any letter
                                    // case and throws FormatException for anything else, such as
                                    // "1".
                                    light.doesRotate = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "rotationSpeed":
                                    light.rotationSpeed = float.Parse(childNode.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
		                            break;
	                            case "flickerPercent":
                                    light.flickerPercent = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "pingPong":
                                    light.pingPong = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "flipHorizontally":
                                    light.flipHorizontally = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "flipVertically":
                                    light.flipVertically = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "startRandom":
                                    light.startRandom = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
                                    // The random start uses totalFrames and pauseOn as they stand
                                    // at this point in the loop, so a later totalFrames or pauseOn
                                    // setting in the same entry is not taken into account. With
                                    // totalFrames 9, frame falls in 0 to 8. A bound of 0 yields 0,
                                    // and a negative bound throws ArgumentOutOfRangeException.
                                    if (Convert.ToBoolean(childNode.Attributes["value"].Value.ToString()))
			                        {
                                        light.frame = Game1.RandomNumber.Next(0, light.totalFrames);
                                        light.lightTimer = Game1.RandomNumber.Next(0, light.pauseOn);
			                        }
		                            break;
	                            case "frameOrder":
                                    // The value is a comma-separated list of frame indices.
                                    // "0,1,2,1" gives four entries, so totalFrames becomes 4. A
                                    // one-entry list leaves totalFrames as it was.
                                    light.frameOrder = Array.ConvertAll(childNode.Attributes["value"].Value.ToString().Split(','), int.Parse);
			                        if (light.frameOrder.Length > 1)
			                        {
                                        light.totalFrames = light.frameOrder.Length;
			                        }
		                            break;
	                            case "intensity":
                                    light.intensity = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "opacity":
                                    light.opacity = float.Parse(childNode.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
		                            break;
	                            case "colorR":
                                    // Each channel is set on its own and alpha is not touched. A
                                    // value above 255 makes byte.Parse throw OverflowException.
                                    light.colour.R = byte.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "colorG":
                                    light.colour.G = byte.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "colorB":
                                    light.colour.B = byte.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "pauseOn":
                                    light.pauseOn = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "pauseOff":
                                    light.pauseOff = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "fadeInSpeed":
                                    light.fadeInSpeed = float.Parse(childNode.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
		                            break;
	                            case "fadeOutSpeed":
                                    light.fadeOutSpeed = float.Parse(childNode.Attributes["value"].Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
		                            break;
	                            case "minOpacity":
                                    light.minOpacity = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "maxOpacity":
                                    light.maxOpacity = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "scale":
                                    // Scale is parsed as an int, so a fractional value such as
                                    // "1.5" throws FormatException.
                                    light.scale = int.Parse(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "saveVariables":
                                    light.saveVariables = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
	                            case "saveToMap":
                                    light.saveToMap = Convert.ToBoolean(childNode.Attributes["value"].Value.ToString());
		                            break;
                            }
                        }
                    }
                }
            }
            else
            {

                // Presets are matched by exact name, including names that are not in lighttypes. A
                // type with no preset keeps only its parsed size and the Light defaults.
                if (type == "Overworld/houseInteriors/swords-15x15")
                {
                    light.opacity = 1;
                }
                else if (type == "circleLight-32x32")
                {
                    light.opacity = 100;
                }
                else if (type == "roseyLight-203x203")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.2f;
                    light.fadeOutSpeed = 0.2f;
                    light.minOpacity = 84;
                    light.maxOpacity = 49;
                    light.opacity = 54.60002f;
                }
                else if (type == "castleWindowLight-24x47")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.2f;
                    light.fadeOutSpeed = 0.2f;
                    light.minOpacity = 84;
                    light.maxOpacity = 49;
                    light.opacity = 70.6002f;
                }
                else if (type == "fireplaceLight-62x72")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.59f;
                    light.fadeOutSpeed = 0.59f;
                    light.maxOpacity = 185;
                    light.opacity = 253.4396f;
                }
                else if (type == "doorLight-68x47")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.59f;
                    light.fadeOutSpeed = 0.59f;
                    light.maxOpacity = 185;
                    light.opacity = 239.8697f;
                }
                else if (type == "entranceLight-58x54")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.59f;
                    light.fadeOutSpeed = 0.59f;
                    light.maxOpacity = 185;
                    light.opacity = 249.3096f;
                }
                else if (type == "fireLight-32x13")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 1.8f;
                    light.fadeOutSpeed = 1.8f;
                    light.maxOpacity = 185;
                    light.opacity = 220.7999f;
                }
                else if (type == "light-entrance-55x42")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.4999999f;
                    light.fadeOutSpeed = 0.4999999f;
                    light.minOpacity = 145;
                    light.maxOpacity = 100;
                    light.opacity = 113;
                }
                else if (type == "houseLight-48x35")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 1f;
                    light.fadeOutSpeed = 1f;
                    light.minOpacity = 200;
                    light.maxOpacity = 155;
                    light.opacity = 185;
                }
                else if (type == "torchLight-48x48x9")
                {
                    // totalFrames is set to 9 here, the same count the name's third field already
                    // gave.
                    light.fps = 4;
                    light.totalFrames = 9;
                    light.intensity = 2;
                }
                else if (type == "windowLight-26x30")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.59f;
                    light.fadeOutSpeed = 0.59f;
                    light.minOpacity = 135;
                    light.maxOpacity = 75;
                    light.fps = 4;
                    light.rotation = 90;
                    light.opacity = 84.85031f;
                }
                else if (type == "squareDoorLight-52x64")
                {
                    light.pauseOn = 120;
                    light.pauseOff = 120;
                    light.fadeInSpeed = 0.4000001f;
                    light.fadeOutSpeed = 0.4000001f;
                    light.minOpacity = 180;
                    light.maxOpacity = 141;
                    light.opacity = 146.9999f;
                }
                else if (type == "wastelandDoorLight-46x70")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.minOpacity = 165;
                    light.maxOpacity = 130;
                    light.opacity = 159.5f;
                }
                else if (type == "iceDoor-114x128")
                {
                    light.pauseOn = 0;
                    light.pauseOff = 0;
                    light.fadeInSpeed = 0.4f;
                    light.fadeOutSpeed = 0.4f;
                    light.minOpacity = 139;
                    light.maxOpacity = 112;
                    light.opacity = 135.5999f;
                }
                
            }
            // The offset table is keyed by the light's name plus ".png". If the key is missing,
            // texture_offset keeps its default and no error is raised.
            if (Game1.USE_TAOS)
            {
                if (Game1.TextureOffsets.ContainsKey(light.name + ".png"))
                {
                    light.texture_offset = Game1.TextureOffsets[light.name + ".png"];
                }
            }
            else
            {
                // ContentManager.Load throws ContentLoadException if no asset exists at this path.
                // It caches loaded assets, so lights of the same type share one Texture2D.
                light.sprite = Game1.content.Load<Texture2D>("Sprites/Lights/" + type);
            }

            return light;
        }


    }
}
