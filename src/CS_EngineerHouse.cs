/*
 * Defines a cutscene whose Init, called by the constructor, does nothing, so its behaviour comes
 * from CutScene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Audio;


namespace BlossomTales2
{
    public class CS_EngineerHouse :CutScene
    {

        Puppet blacksmith;

        //---------------------------------
        // Initialize
        //---------------------------------
        public CS_EngineerHouse()
        {
            Init();
        }

        /// <summary>
        /// Empty; anything added here runs once at construction.
        /// </summary>
        public override void Init()
        {
        }


    }
}
