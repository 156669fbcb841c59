/*
 * Plays a list of sound cues one after another, each after its own delay, advanced by calls to
 * Update each frame. playSounds plays the first cue at once and stores the lists. Update adds up
 * elapsed milliseconds and plays the cue at the current index once that index's delay is passed.
 * After the last cue, it either loops back to the start or runs the completion callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class SoundControl
    {
        public List<string> Sound_Array = new List<string>();
        private List<int> SoundTimer_Array = new List<int>();
        public bool RepeatSounds;
        private int Sound_Timer = 0;
        private int Sound_Index = 0;
        public Action completion;
        private Action tempAction;

        public SoundControl()
        {
        }

        public void Update(GameTime gameTime)
        {
            if (Sound_Index < Sound_Array.Count)
            {
                Sound_Timer += gameTime.ElapsedGameTime.Milliseconds;
                // The check is strictly greater-than, so a 100 ms delay at 16 ms frames fires at
                // 112, not 96.
                if (Sound_Timer > SoundTimer_Array[Sound_Index])
                {
                    Game1.playSoundCue(Sound_Array[Sound_Index]);
                    Sound_Timer = 0;
                    Sound_Index++;
                    if (Sound_Index >= Sound_Array.Count)
                    {
                        if (RepeatSounds)
                        {
                            Sound_Index = 0;
                        }
                        else
                        {
                            if (completion != null)
                            {
                                // The callback may set a new completion. It is cleared only if the
                                // same delegate is still assigned afterward.
                                tempAction = completion;
                                completion();
                                if (tempAction == completion)
                                {
                                    completion = null;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void playSounds(List<string> stringArray, List<int> intervalLength, bool repeat = false)
        {
            Game1.playSoundCue(stringArray[0]);
            // A single repeating cue restarts at index 0, so it replays after intervalLength[0].
            // In all other cases, index 0 was just played and is skipped.
            if (stringArray.Count == 1 & repeat)
            {
                Sound_Index = 0;
            }
            else
            {
                Sound_Index = 1;
            }
            Sound_Timer = 0;
            Sound_Array = stringArray;
            SoundTimer_Array = intervalLength;
            RepeatSounds = repeat;
        }
    }
}
