/*
 * A hittable lever that acts once per sword swipe, and only when it lies inside CamRect. It either
 * hands the track change to the camera controller through a matching CameraOverrideObject or
 * advances every TrackJunction with the same IDNumber at once. A hit sets Frame to 1, and Update
 * then steps the lever animation until it wraps back to 0.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class TrackSwitch : LevelObject
    {
        /// <summary>
        /// Last swipe number that triggered the switch; -1 lets the first swipe through unless the
        /// player's counter is also -1.
        /// </summary>
        private int swordSwipe = -1;

        public TrackSwitch(Vector3 position)
        {
            Name = "TrackSwitch";
            Position = position;
            Size = new Vector3(12, 16, 8);
            Collidable = true;
            Enemy_Collidable = true;
            Breakable = true;
            PlayerSlideOff = false;

            FrameSize = new Point(14, 20);
            Center = new Vector2(7, 14);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Init()
        {

        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            // One swing can report several collisions; comparing swipe numbers limits the switch
            // to one toggle per swing.
            if (swordSwipe != Game1.player.SwordSwipeNumberObj)
            {
                // Hits are ignored unless the switch's X,Z lies inside CamRect.
                if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
                {
                    swordSwipe = Game1.player.SwordSwipeNumberObj;

                    if (Frame == 0)
                        Frame = 1;

                    // A matching camera override comes first: the camera focuses on its X,Z with
                    // its Velocity X and Y as the last two arguments, the controller is tagged
                    // with this ID and SwitchTrack, and the search stops at the first match
                    // without touching the junctions.
                    bool foundCam = false;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; ++i)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                        {
                            Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y);
                            Game1.CamController.IDNumber = IDNumber;
                            Game1.CamController.SwitchTrack = true;
                            foundCam = true;
                            break;
                        }
                    }

                    // With no camera override, every matching TrackJunction steps to its next
                    // position right away.
                    if (!foundCam)
                    {
                        foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
                        {
                            if (o is TrackJunction && o.IDNumber == IDNumber)
                            {
                                ((TrackJunction)o).NextPosition();
                            }
                        }
                    }

                    
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Frame > 0)
            {
                // Elapsed milliseconds are scaled by TimeDelta, and the frame advances each time
                // the total passes 80.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame += 1;

                    // After frame 7 the animation wraps to 0, which also halts it until the next
                    // hit, so one hit plays frames 1 to 7.
                    if (Frame > 7)
                        Frame = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames sit side by side in the sheet, FrameSize.X pixels apart.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
    }
}
