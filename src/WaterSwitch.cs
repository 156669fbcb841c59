/*
 * Floor switch that sinks while something keeps its Size.Y above zero and rises back when nothing
 * does; Size.Y starts at 0 and is only counted down here. Once every switch sharing its IDNumber
 * has sunk to frame 7, the group latches on: a CameraOverrideObject with that ID takes the camera,
 * or, with none, NewSwitchOn lowers the matching RaisingWall and DoorGate objects directly. All
 * switches in the group are then flagged, recorded in Perma_Objects, and water rotators are
 * locked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class WaterSwitch : LevelObject
    {
        /// <summary>
        /// Latched state; once true, Update stops animating the switch.
        /// </summary>
        public bool turnedOn;
        /// <summary>
        /// Set each Update from the tile under the switch; while true, collisions are skipped and
        /// Draw uses a low fixed depth.
        /// </summary>
        bool underwater;

        public WaterSwitch(Vector3 position)
        {
            Name = "WaterSwitch";
            Position = position;
            Size = new Vector3(16, 0, 16);
            Collidable = true;
            Breakable = false;
            Velocity = new Vector3(0, 0, 0);

            FrameSize = new Point(18, 26);
            Center = new Vector2(9, 18);

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
        }

        public override void onCollision(string xz, Player entity)
        { if (!underwater) base.onCollision(xz, entity); }
        public override void onCollision(string xz, Enemy enem)
        { if (!underwater) base.onCollision(xz, enem); }
        public override void Init() { }

        /// <summary>
        /// Opens this switch's ID group: a CameraOverrideObject with the same ID takes the camera
        /// with OpenBoth and OnlyOpen set; with none, each other object of the ID is handled
        /// directly, a RaisingWall getting Size.Y 0 and a DoorGate Velocity.Y 0, with a camera
        /// shake when that Velocity.Y was not 1.
        /// </summary>
        void SwitchStuff()
        {
            bool DidIt = false;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                    {
                        Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X,
                            Game1.CurrentLevel.LevelObjects[i].Position.Z),
                            Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);

                        Game1.CamController.IDNumber = IDNumber;
                        Game1.CamController.OpenBoth = true;
                        Game1.CamController.OnlyOpen = true;
                        DidIt = true;
                        break;
                    }
                }
            }

            if (!DidIt)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber &&
                        Game1.CurrentLevel.LevelObjects[i] != this)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 1)
                                Game1.Camera.Shake(8, 0.96f);

                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                        }

                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            underwater = false;
            int x = ((int)Position.X / 64);
            int y = ((int)Position.Z / 64);
            if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height &&
                Game1.CurrentLevel.Grid_Collision[y, x] == 21)
            { underwater = true; }


            if (!turnedOn)
            {
                // Size.Y works as a press countdown: it drops by one per update, so the switch
                // keeps sinking only while something keeps raising it.
                if (Size.Y > 0)
                {
                    Size.Y--;


                    // Sinks one frame every 80 scaled milliseconds: frame 1 plays the press sound,
                    // frame 7 plays the click and pulses Zdepth to 4.1 and back, and the latch
                    // check waits for a later update.
                    if (Frame < 7)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 80)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame == 1) Game1.playSoundCue("blank065");

                            if (Frame == 7)
                            {
                                Game1.playSoundCue("blank142");
                                tweener.Tween(this, new { Zdepth = 4.1f }, 0.5f).Repeat(1).Reflect();
                                return;
                            }
                        }
                    }
                    else if (!turnedOn)
                    {
                        // A frame below 7 on any switch with the same ID means the group isn't
                        // fully pressed yet.
                        bool allDepressed = true;
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is WaterSwitch &&
                                IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber &&
                                Game1.CurrentLevel.LevelObjects[i].Frame < 7)
                            {
                                allDepressed = false;
                                break;
                            }
                        }

                        if (allDepressed)
                        {
                            bool DidIt = false;
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                                    {
                                        // The override's Position X and Z give the target, and its
                                        // Velocity X and Y are passed as the other two
                                        // focusCameraOnTarget arguments.
                                        Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X,
                                            Game1.CurrentLevel.LevelObjects[i].Position.Z),
                                            Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);

                                        Game1.CamController.IDNumber = IDNumber;
                                        Game1.CamController.OpenBoth = true;
                                        DidIt = true;
                                        break;
                                    }
                                }
                            }
                            // Without an override object the targets are opened at once;
                            // NewSwitchOn must run before the loop below sets turnedOn, since it
                            // does nothing when turnedOn is already true.
                            if(!DidIt) NewSwitchOn();


                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber && Game1.CurrentLevel.LevelObjects[i] is WaterSwitch)
                                {
                                    ((WaterSwitch)Game1.CurrentLevel.LevelObjects[i]).turnedOn = true;
                                    // One entry per switch in the group, keyed by level name,
                                    // object name and position.
                                    Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Game1.CurrentLevel.LevelObjects[i].Position, 0));
                                }
                            }

                            Game1.LockWaterRotators();
                        }
                    }
                }
                else if (Frame > 0)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame--;
                    }
                }

            }
        }

        /// <summary>
        /// Sets turnedOn first, so a repeat call does nothing. Each object with this ID that is a
        /// RaisingWall gets height 0; each DoorGate gets Velocity.Y 0, with a camera shake only
        /// when the value wasn't already 0.
        /// </summary>
        void NewSwitchOn()
        {
            if (!turnedOn)
            {
                turnedOn = true;
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 0)
                                Game1.Camera.Shake(8, 0.96f);

                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Normally layered by Z; underwater the depth drops to 3 plus a hundredth of Zdepth,
            // so the frame-7 pulse to 4.1 adds 0.041 there instead of 4.1.
            float depth = Position.Z - 8 + Zdepth;
            if (underwater) { depth = 3 + Zdepth / 100.0f; }
            spriteBatch.Draw(
            Sprite,
            new Vector2((int)Position.X, (int)Position.Z),
            new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
            Color.White,
            0,
            Center,
            Scale,
            SpriteEffects.None,
            depth);
        }
    }
}
