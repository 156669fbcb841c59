/*
 * Removes the NPC_2 standing exactly at (1344, 0, 2264) once the main quest has reached
 * dark_learnSong. Init removes it quietly when the level loads. MoveGuardGhost raises the
 * objective to at least that stage and then removes it with smoke, particles and a camera shake.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace BlossomTales2
{
    public class CS_DarkTown : CutScene
    {
        public CS_DarkTown()
        {
            Init();
        }
        //------------------------------------------------------------
        public override void Init()
        {
            
            // Runs on construction, so a replayed level with the objective already reached never
            // shows the NPC again.
            if (Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.dark_learnSong)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is NPC_2 && Game1.CurrentLevel.LevelObjects[i].Position == new Vector3(1344, 0, 2264))
                        ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Alive = false;
                }
            }
        }
        public void MoveGuardGhost()
        {
            // The objective is only raised, never lowered, so calling this after a later stage
            // keeps progress intact.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.dark_learnSong)
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_learnSong;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2 && Game1.CurrentLevel.LevelObjects[i].Position == new Vector3(1344, 0, 2264))
                {
                    Game1.Particles.Add(new SmokePuff(((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Position, 3, 4, true));
                    Game1.makeParticleExplosion(((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Position, Color.White, 10, 5, 0.25f);
                    Game1.Camera.Shake(12, 0.98f);
                    ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Alive = false;
                }
            }
        }
    }
}
