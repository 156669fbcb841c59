/*
 * Keeps a falcon puppet hopping between four perches on a repeating timer until flyToLily sends it
 * to the player. The falcon starts at a random perch. Each flight advances to the next perch in
 * list order, wrapping to the first, with a rise and fall in height over the horizontal move and
 * land dust on arrival. flyToLily cancels every tween, which also stops the perch timer, then
 * flies to the player, hides the falcon and gives the falcon item. goPlayer hands the camera and
 * controls back to the player.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Audio;


namespace BlossomTales2
{
    public class CS_Falcon : CutScene
    {

        Puppet falcon;

        //x  640 y 112
        //x  400 y 48
        //x  252 y 400
        //x  604 y 240
        List<Vector3> flyPoints = new List<Vector3>(
            new Vector3[]{ 
            new Vector3 (10 * 64,0,112),
            new Vector3 (6 * 64 + 16,0,48),
            new Vector3 (3*64 + 60,0, 400),
            new Vector3 (9*64 + 28,0,240),
        });
        /// <summary>
        /// Random start perch from 0 to 3, drawn when the field is initialised, before Init reads
        /// it.
        /// </summary>
        int tarLocation = Game1.RandomNumber.Next(4);

        //---------------------------------
        // Initialize
        //---------------------------------
        public CS_Falcon()
        {
            Init();
        }

        public override void Init()
        {
            // Perch index 1 uses the left-facing animations here and in flyToLocation.
            falcon = new Puppet("falcon", flyPoints[tarLocation]);
            puppetList.Add(falcon);
            puppets.Add(falcon);
            falcon.play("idle", "none", "none");
            falcon.Zdepth += 100;
            falcon.showShadow = 1;

            // Repeat(-1) keeps this 10-unit timer cycling until Cancel, and each time it begins it
            // starts a new flight.
            tweener.Timer(10, 0)
                .OnBegin(delegate()
                {
                    flyToLocation();
                })
                .Repeat(-1);
        }

        public void flyToLily()
        {
            // Cancel clears every tween on this tweener, including the perch timer and any flight
            // in progress, so the tweens below are the only ones left.
            tweener.Cancel();
            falcon.play("fly", "none", "none");
            tweener.Tween(falcon, new { myY = 75 }, 1, 0)
                .Repeat(1)
                .Reflect();

            // The player's position is read once here, so the falcon flies to where the player
            // stood when this was called.
            tweener.Tween(falcon, new { myX = Game1.player.Position.X, myZ = Game1.player.Position.Z }, 2,0)
            .OnComplete(delegate()
            {
                falcon.play("hide", "none", "none");
                Game1.player.GiveItem(EquipableItem.ItemList.Falcon, true); 
                Game1.player.RemovePlayerControls = false;
            });
        }

        /// <summary>
        /// Advances to the next perch, wrapping from 3 to 0.
        /// </summary>
        public void flyToLocation()
        {
            if (tarLocation != flyPoints.Count - 1)
            {
                tarLocation++;
            }
            else
            {
                tarLocation = 0;
            }

            if (tarLocation == 1)
            {
                falcon.play("flyLeft", "none", "none");
            }
            else
            {
                falcon.play("fly", "none", "none");
            }

            // Height rises to 75 over 1 and Reflect brings it back over another 1, so the arc
            // spans the 2-unit horizontal move and ends on the ground.
            tweener.Tween(falcon, new { myY = 75 }, 1, 0)
                .Repeat(1)
                .Reflect();

            tweener.Tween(falcon, new { myX = flyPoints[tarLocation].X, 
                                        myZ = flyPoints[tarLocation].Z }, 2, 0)
            .OnComplete(delegate()
            {
                // The dust appears 12 units further in z than the landed falcon.
                Game1.makeLandDust(falcon.getPosition() + new Vector3(0, 0, 12), 1);
                if (tarLocation == 1)
                {
                    falcon.play("idleLeft", "none", "none");
                }
                else
                {
                    falcon.play("idle", "none", "none");
                }
            });
        }


        //---------------------------------
        // Update
        //---------------------------------
        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);

        }

        /// <summary>
        /// Releases the camera and returns control, with the player reset and facing direction 3.
        /// </summary>
        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;

        }


    }
}
