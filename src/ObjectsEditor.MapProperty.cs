/*
 * Builds one property element, with name and value attributes, for saving editor objects to XML;
 * it is created by the given document but not attached, so the caller must append it.
 */
using System.IO; //for file reading and such
using System.Xml;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public partial class ObjectsEditor //for the map editor
    {
        #region CREATING & SAVING OBJECTS
        private XmlElement createObjectProperty(XmlDocument xDoc, string name, string value)
        {
            XmlElement newProperty = xDoc.CreateElement("property");
            newProperty.SetAttribute("name", name);
            newProperty.SetAttribute("value", value);
            return newProperty;
        }
        #endregion
    }
}
