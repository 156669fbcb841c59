/*
 * Moves the camera to a target point over time and then runs level events, such as opening doors,
 * toggling walls, rotating bridges, switching tracks, or removing or spawning chests. A caller
 * starts a move with focusCameraOnTarget, which clears all event flags and IDNumber. The caller
 * then sets the flags it wants before the tween finishes. When the glide ends, onComplete applies
 * those flags and restores player control. The shared tweener must be advanced through Update
 * every frame, or neither the glide nor the delayed steps will run.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CameraController
    {
        /// <summary>
        /// True from the start of a move until the hold timer in onComplete ends; saving stays
        /// blocked for the same span.
        /// </summary>
        public bool Running;
        /// <summary>
        /// Event flags read by onComplete; each move resets them all to false.
        /// </summary>
        public bool OpenTheDoors, SwitchTheWalls, OpenBoth, RemoveChest, SwitchTrack, DropChest, OnlyOpen;
        public Tweener tweener = new Tweener();
        public Vector2 CameraPosition = Vector2.Zero;
        /// <summary>
        /// Selects which objects the events act on by matching their IDNumber; reset to -1 at the
        /// start of every move.
        /// </summary>
        public int IDNumber = -1;

        public CameraController()
        {

        }

        /// <summary>
        /// Also drives the delay timers queued in onComplete, not only the glide itself.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Time is the glide length in seconds. holdTime is how long Running stays true after
        /// arrival. With waitTillTextOver set, onComplete is not called here, so the caller must
        /// call it later to unblock saving and free the player.
        /// </summary>
        public void focusCameraOnTarget(Vector2 targetPos, float Time, float holdTime = 0, bool waitTillTextOver = false)
        {
            // Clamps the target so it stays at least half a screen from each level edge, with the
            // edges taken as Width*64 and Height*64. For example, with a screen width of 1280 any
            // X below 640 becomes 640.
            if (targetPos.X < Game1.ScreenWidth / 2) targetPos.X = Game1.ScreenWidth / 2;
            if (targetPos.X > (Game1.CurrentLevel.Width * 64) - Game1.ScreenWidth / 2) targetPos.X = (Game1.CurrentLevel.Width * 64) - Game1.ScreenWidth / 2;
            if (targetPos.Y < Game1.ScreenHeight / 2) targetPos.Y = Game1.ScreenHeight / 2;
            if (targetPos.Y > (Game1.CurrentLevel.Height * 64) - Game1.ScreenHeight / 2) targetPos.Y = (Game1.CurrentLevel.Height * 64) - Game1.ScreenHeight / 2;

            // Clears the previous event's settings, so callers must set flags and IDNumber after
            // this call and not before.
            IDNumber = -1;
            OpenTheDoors = false;
            SwitchTheWalls = false;
            OpenBoth = false;
            RemoveChest = false;
            SwitchTrack = false;
            DropChest = false;
            OnlyOpen = false;

            Game1.Pauser.BlockSaving = true;
            Running = true;
            // Starts the tween from where the camera is now, so the glide does not jump.
            CameraPosition = Game1.Camera.Center;

            GlideUtils.GlideVector2.TweenVector2(tweener, this, "CameraPosition", targetPos, Time, 0).Ease(Ease.SineInOut).OnComplete(() =>
            {
                if (!waitTillTextOver) onComplete(holdTime);
            });
        }

        /// <summary>
        /// Default of 2 seconds applies only to direct callers; focusCameraOnTarget passes its own
        /// holdTime, which defaults to 0.
        /// </summary>
        public void onComplete(float holdAmount=2)
        {
            // Ends a pending teleport state in this one level and spawns a light orb at the saved
            // teleport position.
            if (Game1.LevelName == "temple-2.tmx" && Game1.player.RexTeleport_State > 0)
            {
                Game1.player.RexTeleport_State = 0;
                Game1.makeLightOrb(new Vector3(Game1.player.RexTeleport_Position.X, 0, Game1.player.RexTeleport_Position.Y), 6, 0.5f);
            }

            // Frees the player from locks, slowing, torch and shield pose that a cutscene may have
            // set.
            Game1.player.HoldDownSwordTimer = -1;
            Game1.player.LockDirection = false;
            Game1.player.LockPosition = false;
            Game1.player.SlowPlayer = false;
            Game1.player.TorchOut = 0;
            if (Game1.player.CurrentAnimation.ToString().Contains("Shield")) Game1.player.CurrentAnimation = Player.Animations.Idle;
            if (OpenTheDoors) OpenDoors();
            if (SwitchTheWalls) SwitchWalls();
            if (OpenBoth) SwitchesOpenBoth();
            // Runs on every call, with no flag: any SpinBridge whose IDNumber equals IDNumber
            // rotates. While IDNumber is -1, that means bridges with ID -1.
            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
            {
                if (obj is SpinBridge && obj.IDNumber == IDNumber)
                    ((SpinBridge)obj).RotateBridge();
            }
            if (SwitchTrack)
            {
                // Track junctions advance 0.3 seconds later, through the same tweener, so they
                // need Update to keep running.
                tweener.Timer(0.3f, 0f).OnComplete(new Action(() =>
                {
                    foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
                    {
                        if (obj is TrackJunction && obj.IDNumber == IDNumber)
                            ((TrackJunction)obj).NextPosition();
                    }
                }));
            }
            if (RemoveChest)
            {
                // Removes only the first Chest found in the list and stops there.
                for (int a = 0; a < Game1.CurrentLevel.LevelObjects.Count; a++)
                {
                    if (Game1.CurrentLevel.LevelObjects[a] is Chest)
                    {
                        Game1.CurrentLevel.LevelObjects[a].Alive = false;
                        Game1.Particles.Add(new SmokePuff(Game1.CurrentLevel.LevelObjects[a].Position, 4, 4, false));
                        break;
                    }
                }
            }
            if (DropChest)
            {
                // Spawns a chest only in these named levels; any other level gets nothing.
                if (Game1.LevelName == "mansion-4.tmx")
                {
                    Chest_Small chest = new Chest_Small(new Vector3(640, 700, 1280));
                    chest.IDNumber = 1;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                }
                else if (Game1.LevelName == "mansion-16.tmx")
                {
                    Chest_Small chest = new Chest_Small(new Vector3(1832, 700, 636));
                    chest.IDNumber = 1;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                }
                else if (Game1.LevelName == "mansion-20.tmx")
                {
                    Chest_Small chest = new Chest_Small(new Vector3(504, 700, 896));
                    chest.IDNumber = 1;
                    chest.opendoors = true;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                }
                else if (Game1.LevelName == "castle-7.tmx")
                {
                    Chest_Small chest = new Chest_Small(new Vector3(544, 700, 472));
                    chest.IDNumber = 1;
                    chest.opendoors = true;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                }
            }

            // Running and BlockSaving are cleared only after holdAmount seconds, so a new move
            // begun sooner can have its state reset by this timer.
            tweener.Timer(holdAmount, 0f).OnComplete(new Action(() =>
            {
                Running = false;
                Game1.Pauser.BlockSaving = false;
            }));
        }

        /// <summary>
        /// For objects matching IDNumber, acts on raising walls the same way SwitchWalls does. It
        /// also stops DoorGate movement, shaking the camera only when a gate was moving.
        /// </summary>
        private void SwitchesOpenBoth()
        {
            for (int a = 0; a < Game1.CurrentLevel.LevelObjects.Count; a++)
            {
                if (IDNumber == Game1.CurrentLevel.LevelObjects[a].IDNumber)
                {
                    if (Game1.CurrentLevel.LevelObjects[a] is RaisingWall)
                    {
                        if (OnlyOpen)
                        {
                            // OnlyOpen forces the wall down. Otherwise Size.Y flips: any positive
                            // height becomes 0, and 0 or less becomes 1.
                            Game1.CurrentLevel.LevelObjects[a].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[a].Size.Y > 0)
                            Game1.CurrentLevel.LevelObjects[a].Size.Y = 0;
                        else
                            Game1.CurrentLevel.LevelObjects[a].Size.Y = 1;
                    }
                    else if (Game1.CurrentLevel.LevelObjects[a] is DoorGate)
                    {
                        if (Game1.CurrentLevel.LevelObjects[a].Velocity.Y != 0) Game1.Camera.Shake(8, 0.96f);
                        Game1.CurrentLevel.LevelObjects[a].Velocity.Y = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Stops every DoorGate in the level, whatever its IDNumber, after an initial camera shake.
        /// </summary>
        private void OpenDoors()
        {
            Game1.Camera.Shake(8, 0.96f);
            for (int a = 0; a < Game1.CurrentLevel.LevelObjects.Count; a++)
            {
                if (Game1.CurrentLevel.LevelObjects[a] is DoorGate)
                {
                    if (Game1.CurrentLevel.LevelObjects[a].Velocity.Y != 0) Game1.Camera.Shake(8, 0.96f);
                    Game1.CurrentLevel.LevelObjects[a].Velocity.Y = 0;
                }
            }
        }

        private void SwitchWalls()
        {
            for (int a = 0; a < Game1.CurrentLevel.LevelObjects.Count; a++)
            {
                // Only RaisingWalls whose IDNumber matches are toggled. OnlyOpen sets height 0
                // instead of flipping between 0 and 1.
                if (Game1.CurrentLevel.LevelObjects[a] is RaisingWall && Game1.CurrentLevel.LevelObjects[a].IDNumber == IDNumber)
                {
                    if (OnlyOpen)
                    {
                        Game1.CurrentLevel.LevelObjects[a].Size.Y = 0;
                    }
                    else if (Game1.CurrentLevel.LevelObjects[a].Size.Y > 0)
                        Game1.CurrentLevel.LevelObjects[a].Size.Y = 0;
                    else
                        Game1.CurrentLevel.LevelObjects[a].Size.Y = 1;
                }
            }
        }
    }
}
