/*
 * Sets up and plays the castle entrance: at load it hides either the brick props or the skull eye
 * flames, depending on the quest, and walkUp, talk and goPlayer form the arrival scene. walkUp
 * locks the player and pans the camera, talk plays narration only before lab_resolve, and goPlayer
 * returns control.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class CS_CastleEntrance : CutScene
    {
        public CS_CastleEntrance()
        {
            Init();
        }

        public override void Init()
        {
            // Below lab_headToTop the brick props are hidden; from lab_headToTop on, the eye
            // flames are hidden instead, so each load hides one of the two sets.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_headToTop)
            {
                hideBricks();
            }
            else
            {
                hideSkullEyes();
            }
        }

        internal void hideSkullEyes()
        {
            foreach(AnimTile a in Game1.CurrentLevel.Animations)
            {
                if(a.name == "labyrinth/eyeFlame-16x16x8")
                {
                    a.Alive = false;
                }
            }
        }

        internal void hideBricks()
        {
            // Matched by exact tile name; every AnimTile whose name is in this list is marked
            // dead.
            string[] names = { "labyrinth/frontBricks-56x31x1", "labyrinth/backBricks-72x55x1",
                                "labyrinth/brick-10x7x1","labyrinth/castleBrick-16x11x1",
                                "labyrinth/brickBit-3x4x1", "labyrinth/brickBit-4x4x1","labyrinth/brickBit-5x5x1"};

            foreach (AnimTile a in Game1.CurrentLevel.Animations)
            {
                if (names.Contains(a.name))
                {
                    a.Alive = false;
                }
            }
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                // Level objects are picked by size: any whose width is exactly 94 is marked dead
                // too.
                if (l.Size.X == 94.0f)
                {
                    l.Alive = false;
                }
            }
        }

        internal void walkUp()
        {
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;
            // The player walks to (1088, 640) while the camera pans for 1.5 s to (1088, 384), 256
            // above; talk starts when the pan ends, not when the walk does.
            Game1.player.MoveToPosition(new Vector3(1088.0f, 0.0f, 640.0f), 1);
            focusCameraOnTarget(new Vector2(1088, 384), 1.5f, () => talk());
        }


        internal void talk()
        {
            // Narration plays only before lab_resolve. goPlayer runs from the narration's
            // last line, or straight away at lab_resolve or later.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_resolve)
            {
                Game1.Narrator.AddLine("Grandpa: Through dangers untold and hardships unnumbered...", 12);
                Game1.Narrator.AddLine("Grandpa: <B>Lily had fought her way to the castle beyond the labyrinth gates.", 12);
                Game1.Narrator.AddLine("Grandpa: She was ready to face anything inside, except one thing...", 12);
                Game1.Narrator.AddLine("Lily: What, Grandpa?!", 11);
                Game1.Narrator.AddLine("Chrys: TELL US!", 1);
                Game1.Narrator.AddLine("Grandpa: The chance that she had arrived too late to take back her brother...", 12);
                Game1.Narrator.AddLine("Lily / Chrys: *gasp*", 12, () => goPlayer());
            }
            else
            {
                goPlayer();
            }
        }

        public void goPlayer()
        {
            focusCam = false;
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;

            // Any objective below lab_resolve is set to lab_headToTop, the point from which Init
            // hides the eye flames rather than the bricks.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_resolve)
            {
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_headToTop;
            }
        }
    }
}
