/*
 * Turns the level into a festival. On setup it switches to the festival music, replaces the NPC
 * with ID 48 by a harp-playing bard puppet at the same spot, and points the other NPCs numbered
 * below 90 at dialogue entry 176. Update then releases a music note particle beside the bard every
 * 300 to 799 ms.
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
    //This cutscene has some hardcoded stuff to it. 
    public class CS_DarklandsFestival : CutScene
    {
        /// <summary>
        /// Set in Init from the NPC with ID 48; Update reads its position for every note.
        /// </summary>
        Puppet bard;
        int noteTimer;

        public CS_DarklandsFestival()
        {
            Init();
        }

        public override void Init()
        {
            Game1.SwitchBGMusic("BT2_Festival", 0.001f, 1.0f);
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 48)
                    {
                        Game1.CurrentLevel.LevelObjects[i].Alive = false;
                        bard = new Puppet("bard", Game1.CurrentLevel.LevelObjects[i].Position);
                        puppets.Add(bard);
                        bard.play("playHarpForever", "none", "none");
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].IDNumber < 90)
                    {
                        (Game1.CurrentLevel.LevelObjects[i] as NPC_2).linePointer = 176;
                    }
                }
            }
        }


        public override void Update(GameTime gameTime)
        {

            // noteTimer starts at 0, so the first note appears on the first update.
            noteTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (noteTimer < 1)
            {
                noteTimer = Game1.RandomNumber.Next(300, 800);
                // Offsets from the bard: x is Next(-16, 16) + 20, so 4 to 35; height is 50; depth
                // is 0 to 19.
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3((Game1.RandomNumber.Next(-64 / 4, 64 / 4) + 20), 50, Game1.RandomNumber.Next(0, 20)), 1));
            }

            base.Update(gameTime);

        }



    }
}
