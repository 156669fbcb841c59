/*
 * Holds a puppet together with the position it should reach, an animation name and a completion
 * flag; it has no behavior of its own.
 */
using Microsoft.Xna.Framework;
using GlideUtils;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class EndingPuppet
    {
        public Vector3 targetPosition { get; set; }
        public string animation { get; set; }
        public Puppet puppet { get; set; }
        public bool complete { get; set; }

        public EndingPuppet()
        {

        }
    }
}
