/*
 * Keeps a pond stocked with fishing spots. Setup turns every collision cell of value 27 into value
 * 21 and remembers those cells so that no spot is ever placed on them. Update checks every eight
 * seconds whether fewer than seven fishing spots exist and, if so, places one more on a random
 * free cell of value 21. Cells are tracked as points of (world X / 64, world Z / 64).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Audio;


namespace BlossomTales2
{
    public class CS_FishingPond :CutScene
    {
        /// <summary>
        /// Starting at 5000 makes the first check come after about three seconds rather than eight.
        /// </summary>
        int checkTimer = 5000;

        List<Point> avoidSpots = new List<Point>();

        //---------------------------------
        // Initialize
        //---------------------------------
        public CS_FishingPond()
        {
            Init();
        }


        public override void Init()
        {
            // Grid_Collision's first index, x here, is the world Z cell and its second the world X
            // cell, so the point is stored as (y, x) to match the (X/64, Z/64) points used in
            // Update.
            for (int y = 0; y < 40; y++)
            {
                for (int x = 0; x < 40; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[x,y] == 27)
                    {
                        Game1.CurrentLevel.Grid_Collision[x, y] = 21;
                        avoidSpots.Add(new Point(y, x));
                    }
                }
            }
        }


        //---------------------------------
        // Update
        //---------------------------------
        public override void Update(GameTime gameTime)
        {
            checkTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (checkTimer > 8000)
            {
                checkTimer = 0;

                int counter = 0;
                foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                {
                    if (lo is FishingSpot)
                    {
                        counter++;
                    }
                }

                // At most one spot is added per check, so filling from none takes seven checks,
                // about 56 seconds.
                if (counter < 7)
                {

                    // Next(0, 39) gives 0 to 38.
                    int y = Game1.RandomNumber.Next(0, 39);
                    int x = Game1.RandomNumber.Next(0, 39);
                    List<Point> occupiedSpots = new List<Point>();
                    occupiedSpots.AddRange(avoidSpots);

                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is FishingSpot)
                        {
                            occupiedSpots.Add(new Point((int)lo.Position.X/64, (int)lo.Position.Z/64));
                        }
                    }

                    // Retries until the cell is 21 and no remembered or existing spot occupies it.
                    while (Game1.CurrentLevel.Grid_Collision[x, y] != 21 || occupiedSpots.Contains(new Point(y, x)))
                    {
                        y = Game1.RandomNumber.Next(0, 39);
                        x = Game1.RandomNumber.Next(0, 39);
                    }

                    // Centred in its 64-unit cell, with y as world X and x as world Z; for
                    // example, y 3 and x 5 give (224, 0, 352).
                    FishingSpot fish = new FishingSpot(new Vector3((y * 64 + 32), 0, (x * 64 + 32)));
                    fish.SaveToMap = false;

                    Game1.CurrentLevel.LevelObjects.Add(fish);

                }

            }

            base.Update(gameTime);

        }



    }
}
