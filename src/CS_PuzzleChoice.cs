/*
 * Stages a narrated argument in which the cave's puzzle alternates between a set of singing stones
 * and a push-block puzzle, ending in a two-way choice. Each set is hidden or restored by shifting
 * every matching level object 5000 units along X, so every +5000 shift has to be undone by a -5000
 * shift to bring that set back. Init picks the starting layout from the first RaisingWall it
 * finds. When that wall's frame is 6, the player is walked to a spot and goNarrs starts on
 * arrival. goNarrs begins a chain of narrator lines whose callbacks f1 to f5 swap the visible set
 * at each step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_PuzzleChoice : CutScene
    {
        #region constructor
        public CS_PuzzleChoice()
            : base()
        {
            Init();
        }
        #endregion

        #region methods

        #region init
        public override void Init()
        {
            // Only the first RaisingWall is examined because of the break below; a level with none
            // leaves both sets where they are.
            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
            {
                if (obj is RaisingWall)
                {
                    if (obj.Frame == 6)
                    {
                        Game1.player.EnteringDoor = false;
                        Game1.player.RemovePlayerControls = true;
                        Game1.player.MoveToPosition(new Vector3(545, 0, 1043), 1);
                        Game1.player.completion = goNarrs;
                        // Only the block puzzle is shifted away here, so the singing stones stay
                        // in view when the narration starts; showPuffs is false, so this setup
                        // makes no sound, shake or smoke.
                        toggleBlockPuzzle(5000, false);
                    }
                    else
                    {
                        // With any other frame, both sets end up 5000 units off along X and no
                        // narration is scheduled.
                        toggleBlockPuzzle(5000, false);
                        toggleSingingStones(5000, false);
                    }
                    break;
                }
            }
        }
        #endregion




        //narration preset
        public void goNarrs()
        {
            Game1.Narrator.AddLine("Grandpa: Melodic tones echoed within the cave, charming <B>Lily as she approached their source.");
            Game1.Narrator.AddLine("Grandpa: They were magic stones! Each sang a note as if inviting our hero to join their song.");
            Game1.Narrator.AddLine("Lily: Cool! I want <B>Lily to learn the song, Grandpa!");
            // The method passed last is the next step, so each line hands on to f1, f2 and so on
            // in turn.
            Game1.Narrator.AddLine("Chrys: Singing?! Stones are good for three things; throwing, sitting on, and PUSHING!", 1, f1);
        }
        //chrys argues
        public void f1()
        {
            showPushBlocks();
            Game1.Narrator.AddLine("Lily: Just 'cause all your friends are rocks doesn't mean you get to pick! Right, Grandpa?", 11, f2);
        }
        //lily shows singing stones
        public void f2()
        {
            showSingingStones();
            Game1.Narrator.AddLine("Chrys: You know I have real friends! And guess what we do with big stones? PUSH 'EM!", 1, f3);
        }
        public void f3()
        {
            showPushBlocks();
            Game1.Narrator.AddLine("Lily: Singing! La-la-laaaaa!!!!", 11, f4);
        }
        public void f4()
        {
            showSingingStones();
            Game1.Narrator.AddLine("Chrys: Pushing! *makes pushing motions*", 1, f5);
        }
        public void f5()
        {
            showPushBlocks();
            // The last line passes the key "puzzleChoice" and the two option labels instead of a
            // callback; at this point the push blocks are the set left in place.
            Game1.Narrator.AddLine("Grandpa: Settle down, kids! OK, what <B>Lily found in the cave were...", 12, "puzzleChoice", new string[] { "Push Blocks", "Singing Stones" });
        }

        /// <summary>
        /// Trace from the frame-6 layout, with stones at X and blocks at X+5000: this call gives
        /// stones X+5000 and blocks X, and showSingingStones gives the reverse. Because f1 to f5
        /// call the two in strict alternation, one set is in place at each step.
        /// </summary>
        public void showPushBlocks()
        {
            toggleSingingStones(5000);
            toggleBlockPuzzle(-5000);
        }
        public void showSingingStones()
        {
            toggleSingingStones(-5000);
            toggleBlockPuzzle(5000);
        }

        #region goPlayer
        public void goPlayer() //player end
        {
            // Gives control back after Init locked it for the walk-in.
            Game1.player.RemovePlayerControls = false;
        }
        #endregion

        #region toggleSingingStones
        public void toggleSingingStones(int xOffset = 5000, bool showPuffs = true)
        {
            if (showPuffs)
            {
                // One sound and one camera shake play per call, however many stones move.
                Game1.playSoundCue("poof");
                Game1.Camera.Shake(12, .95f);
            }
            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
            {
                if (obj is SingingStone)
                {
                    obj.Position.X += (float) xOffset;
                    if (showPuffs)
                    {
                        // The puff uses the position after the shift, so it appears where the
                        // stone now stands.
                        Game1.Particles.Add(new SmokePuff(obj.Position + new Vector3(0, 48, 16), 4, 4));
                    }
                }
            }
        }
        #endregion

        #region toggleBlockPuzzle
        public void toggleBlockPuzzle(int xOffset = 5000, bool showPuffs = true)
        {
            if (showPuffs)
            {
                Game1.playSoundCue("poof");
                Game1.Camera.Shake(12, .95f);
            }
            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
            {
                if (obj is PuzzlePlatform || obj is SwitchPressure || obj is PushBlock)
                {
                    obj.Position.X += (float) xOffset;
                    if (showPuffs)
                    {
                        Game1.Particles.Add(new SmokePuff(obj.Position + new Vector3(32, 0, 32), 4, 4));
                    }
                }
            }
        }
        #endregion

        #region update
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        #endregion
        #endregion
    }
}
