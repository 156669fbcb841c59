/*
 * Builds the main menu backdrop: four cloud layers that scroll left without end, and four light
 * sprites that flash on a timer. Init creates every puppet, pairs each cloud layer with a copy
 * placed to its right, and schedules showFlash through the shared tweener. Update advances that
 * tweener, then moves the clouds and wraps each one past its partner.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_MainMenuBG : CutScene
    {
        /// <summary>
        /// Each cloud layer pairs with the double-digit field below that loads the same name, and
        /// the two leapfrog to form an unbroken strip.
        /// </summary>
        Puppet clouds1, clouds2, clouds3, clouds4;
        Puppet clouds11, clouds22, clouds33, clouds44;

        /// <summary>
        /// Flash sprites moved only by tweens; each one starts at Alpha 0 and is reset at the start
        /// of every showFlash.
        /// </summary>
        Puppet textLight, radialLight, subtextLight, titleLetterLight;

        public CS_MainMenuBG()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            focusCameraOnTarget(new Vector2(640, 348));
            Game1.Gui.HideHud = true;

            textLight = new Puppet("textLight", new Vector3(256, 0, 300));
            radialLight = new Puppet("radialLight", new Vector3(620, 0, 288));
            subtextLight = new Puppet("subtextLight", new Vector3(300, 0, 422));
            titleLetterLight = new Puppet("titleLetterLight", new Vector3(256, 0, 256));
            textLight.Scale = 1.1f;

            clouds1 = new Puppet("clouds1", new Vector3(-64, 0, 556));
            clouds2 = new Puppet("clouds2", new Vector3(-64, 0, 480));
            clouds3 = new Puppet("clouds3", new Vector3(-64, 0, 398));
            clouds4 = new Puppet("clouds4", new Vector3(-64, 0, 312));

            // The copy starts four frame widths to the right minus 128, so the pair overlaps by
            // 128 units; with clouds1 at X -64, the copy lands at 4 × FrameSize.X − 192.
            clouds11 = new Puppet("clouds1", new Vector3(clouds1.getPosition().X + clouds1.FrameSize.X * 4 - 128, clouds1.getPosition().Y, clouds1.getPosition().Z));
            clouds22 = new Puppet("clouds2", new Vector3(clouds2.getPosition().X + clouds2.FrameSize.X * 4 - 128, clouds2.getPosition().Y, clouds2.getPosition().Z));
            clouds33 = new Puppet("clouds3", new Vector3(clouds3.getPosition().X + clouds3.FrameSize.X * 4 - 128, clouds3.getPosition().Y, clouds3.getPosition().Z));
            clouds44 = new Puppet("clouds4", new Vector3(clouds4.getPosition().X + clouds4.FrameSize.X * 4 - 128, clouds4.getPosition().Y, clouds4.getPosition().Z));

            // Each copy's depth offset is 0.01 larger than its partner's, so an overlapping pair
            // keeps a fixed order where they meet; the top pair instead gets the fixed depths 5000
            // and 5001.
            clouds1.Zdepth = 5000;
            clouds2.Zdepth = -clouds2.getPosition().Z + 1.9f;
            clouds3.Zdepth = -clouds3.getPosition().Z + 1.8f;
            clouds4.Zdepth = -clouds4.getPosition().Z + 1.7f;

            clouds11.Zdepth = 5001;
            clouds22.Zdepth = -clouds2.getPosition().Z + 1.91f;
            clouds33.Zdepth = -clouds3.getPosition().Z + 1.81f;
            clouds44.Zdepth = -clouds4.getPosition().Z + 1.71f;

            Game1.LOPuppets.Add(textLight);
            Game1.LOPuppets.Add(radialLight);
            Game1.LOPuppets.Add(subtextLight);
            Game1.LOPuppets.Add(titleLetterLight);

            subtextLight.Scale = 1;
            subtextLight.Alpha = 0;

            titleLetterLight.Scale = 1;
            titleLetterLight.Alpha = 0;

            textLight.Alpha = 0;
            radialLight.Alpha = 0;

            // Only the clouds go into puppets, while puppetList also holds three of the lights;
            // textLight is left out of it.
            puppets.AddRange(new List<Puppet>() { clouds1, clouds2, clouds3, clouds4, clouds11, clouds22, clouds33, clouds44 });
            puppetList.AddRange(new List<Puppet>() {titleLetterLight,subtextLight , radialLight,
                clouds1,clouds2,clouds3, clouds4,clouds11, clouds22, clouds33, clouds44});

            // The first flash fires 26 seconds in. At 35 seconds a 12-second timer starts with
            // Repeat(-1), and its OnBegin calls showFlash.
            tweener.Timer(26).OnComplete(delegate
            {
                showFlash();
            });

            tweener.Timer(35).OnComplete(delegate
            {
                tweener.Timer(12).OnBegin(delegate
                {
                    showFlash();

                }).Repeat(-1);
            });
        }

        public void showFlash()
        {
            float dur = 2f;

            // The rotation tween and the myX sweep are not reflected. Without this reset the next
            // flash would start at rotation π/2 and X 1060, and neither would move.
            textLight.Scale = 1;
            textLight.setPosition(new Vector3(210, 0, 308));
            radialLight.rotation = 0;
            radialLight.Alpha = 0;
            radialLight.Scale = 0;
            subtextLight.Alpha = 0;
            titleLetterLight.Alpha = 0;

            // Reflect with Repeat(1) plays each of these as a rise and then a fall back to the
            // reset value.
            tweener.Tween(titleLetterLight, new { Alpha = 0.25f }, 1f, 0.25f).Reflect().Repeat(1);

            tweener.Tween(radialLight, new { rotation = (float)Math.PI / 2f }, 0.3f, 0.8f).Ease(Ease.SineInOut);
            tweener.Tween(radialLight, new { Scale = 6, Alpha = 0.4f }, 0.25f, 0.8f).Reflect().Repeat(1);

            // The text light sweeps from X 210 to 1060 over 2 seconds. Its scale and alpha climb
            // to 1.5 and 0.65 in the first second and fall back in the second.
            tweener.Tween(textLight, new { myX = 1060 }, dur, 0).Ease(Ease.SineInOut);
            tweener.Tween(textLight, new { Scale = 1.5f, Alpha = 0.65f }, dur / 2f, 0).Reflect().Repeat(1);

            tweener.Tween(subtextLight, new { Alpha = 0.35f }, 1.5f, dur).Reflect().Repeat(1);


        }

        public override void Update(GameTime gameTime)
        {


            // Tweens advance in seconds scaled by Game1.TimeDelta, so flash timing follows game
            // time, unlike the per-frame cloud drift.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            base.Update(gameTime);


            // Clouds move a fixed amount per frame, not per second, so drift speed follows frame
            // rate. Nearer layers move faster. Once a layer is fully off the left edge (four frame
            // widths), it jumps one copy spacing to the right of its partner.
            clouds1.myX = clouds1.myX - 0.5f; if (clouds1.myX < -clouds1.FrameSize.X * 4) { clouds1.myX = clouds11.myX + clouds1.FrameSize.X * 4 - 128; }
            clouds2.myX = clouds2.myX - 0.3f; if (clouds2.myX < -clouds2.FrameSize.X * 4) { clouds2.myX = clouds22.myX + clouds2.FrameSize.X * 4 - 128; }
            clouds3.myX = clouds3.myX - 0.1f; if (clouds3.myX < -clouds3.FrameSize.X * 4) { clouds3.myX = clouds33.myX + clouds3.FrameSize.X * 4 - 128; }
            clouds4.myX = clouds4.myX - 0.05f; if (clouds4.myX < -clouds4.FrameSize.X * 4) { clouds4.myX = clouds44.myX + clouds4.FrameSize.X * 4 - 128; }
            // The copies update after the originals, so a wrapping copy is placed against its
            // partner's position as already moved this frame.
            clouds11.myX = clouds11.myX - 0.5f; if (clouds11.myX < -clouds11.FrameSize.X * 4) { clouds11.myX = clouds1.myX + clouds11.FrameSize.X * 4 - 128; }
            clouds22.myX = clouds22.myX - 0.3f; if (clouds22.myX < -clouds22.FrameSize.X * 4) { clouds22.myX = clouds2.myX + clouds22.FrameSize.X * 4 - 128; }
            clouds33.myX = clouds33.myX - 0.1f; if (clouds33.myX < -clouds33.FrameSize.X * 4) { clouds33.myX = clouds3.myX + clouds33.FrameSize.X * 4 - 128; }
            clouds44.myX = clouds44.myX - 0.05f; if (clouds44.myX < -clouds44.FrameSize.X * 4) { clouds44.myX = clouds4.myX + clouds44.FrameSize.X * 4 - 128; }


        }


    }
}
