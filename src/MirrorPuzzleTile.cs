/*
 * A floor tile in a mirror puzzle whose Frame sets its role, with its Velocity fields reused as
 * flags. Velocity.Y marks the tile as armed, and Velocity.Z marks it as activated and also picks
 * the sprite row. Stepping on a Frame 0 tile arms every tile and spawns a CloneSkeleton at each
 * other Frame 0 tile, offset by the player's offset from the stepped tile. While armed, the player
 * or a clone presses Frame 1 tiles into Frame 2. Reaching a Frame 3 tile resets everything if a
 * Frame 1 tile is still unpressed, or, once every Frame 3 tile is activated, removes the clones
 * and opens what shares the tile's IDNumber.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class MirrorPuzzleTile : LevelObject
    {
        /// <summary>
        /// Tiles start as Frame 1, unarmed and inactive. A tile acts as a trigger (0) or goal (3)
        /// only if its Frame is changed after construction.
        /// </summary>
        public MirrorPuzzleTile(Vector3 position)
        {
            Name = "MirrorPuzzleTile";
            Position = position;
            Size = new Vector3(16.0f, 0.0f, 16.0f);

            FrameSize = new Point(16, 17);
            Center = new Vector2(8, 8);

            Frame = 1;

            Velocity.Y = 0;
            Velocity.Z = 0;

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
            // On a level already listed as solved, every tile loads activated and Frame 1 tiles
            // show as pressed. Because Update requires Velocity.Z == 0, none of them react again.
            if (Game1.Globals.MirrorPuzzCompleted.Contains(Game1.LevelName))
            {
                Velocity.Z = 1;
                if (Frame == 1) Frame = 2;
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Only Frame 0 tiles react before arming. Frame 1 and 3 tiles stay inert until a Frame
            // 0 tile sets Velocity.Y on every tile.
            if (Velocity.Y == 1 || Frame == 0)
            {
                // Each tile fires once: it latches Velocity.Z to 1 below and stays latched until
                // ResetPuzzle clears it.
                if (Velocity.Z == 0)
                {
                    Rectangle rect = GetRectangle();

                    // Holds the position of the last CloneSkeleton in the list. With no clone
                    // present the point stays at (0,0).
                    Vector2 cloneSkelly = new Vector2(0, 0);
                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is CloneSkeleton)
                        {
                            cloneSkelly.X = lo.Position.X;
                            cloneSkelly.Y = lo.Position.Z;
                        }
                    }

                    // A tile is triggered when its rectangle contains the player's X/Z position or
                    // the clone's position.
                    if (rect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) || rect.Contains((int)cloneSkelly.X, (int)cloneSkelly.Y))
                    {
                        // Latching before the role branches means a Frame 3 tile that waits for
                        // other goals stays counted as reached.
                        Velocity.Z = 1;
                        if (Frame == 0)
                        {
                            Game1.playSoundCue("blank132");
                            // Count is re-read on each pass, so clones added in this loop are
                            // visited but skipped, since they are not tiles.
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                                {
                                    // Arms every tile, this one included, which lets Frame 1 and
                                    // Frame 3 tiles start reacting on later frames.
                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1;
                                    // Each other trigger tile is latched so it cannot fire again,
                                    // and it gets a clone that mirrors the player's offset from
                                    // this tile. Example: this tile at (100,100), player at
                                    // (104,108), other tile at (300,100) gives a clone at (304, 0,
                                    // 108).
                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 0 && Game1.CurrentLevel.LevelObjects[i] != this)
                                    {
                                        Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 1;

                                        Vector3 pos = new Vector3(Game1.CurrentLevel.LevelObjects[i].Position.X + (Game1.player.Position.X - Position.X), 0, Game1.CurrentLevel.LevelObjects[i].Position.Z + (Game1.player.Position.Z - Position.Z));
                                        Game1.makeParticleExplosion(pos, Color.White, 8, 5, 0.45f);
                                        Game1.makeLightOrb(pos, 5, 0.45f, 0);
                                        Game1.playSoundCue("blank176");

                                        CloneSkeleton cs = new CloneSkeleton(pos);
                                        cs.state = 1;
                                        Game1.CurrentLevel.LevelObjects.Add(cs);
                                    }
                                }
                            }
                        }
                        else if (Frame == 1)
                        {
                            Frame = 2;
                            bounce(4.4f, 0.2f);
                            Game1.playSoundCue("pressurePlate_3");
                        }
                        else if (Frame == 3)
                        {
                            // notAll becomes true when another goal tile is not yet reached.
                            // allInactive becomes true when any Frame 1 tile is still unpressed.
                            bool notAll = false;
                            bool allInactive = false;

                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 3 && Game1.CurrentLevel.LevelObjects[i] != this)
                                    {
                                        if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z == 0) notAll = true;
                                    }
                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 1 && Game1.CurrentLevel.LevelObjects[i].Velocity.Z == 0)
                                    {
                                        allInactive = true;
                                    }
                                }
                            }

                            // An unpressed Frame 1 tile takes priority: the whole puzzle and its
                            // clones are reset, even if every goal is reached.
                            if (allInactive)
                            {
                                ResetPuzzle();
                                return;
                            }
                            else if (notAll == false)
                            {
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i] is CloneSkeleton)
                                    {
                                        Vector3 pos = Game1.CurrentLevel.LevelObjects[i].Position;
                                        Game1.makeParticleExplosion(pos, Color.White, 8, 5, 0.45f);
                                        Game1.makeLightOrb(pos, 5, 0.45f, 0);

                                        // Clones are marked dead after a burst effect, not removed
                                        // from the list here.
                                        Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                    }
                                }

                                Game1.playSoundCue("blank021");
                                OpenDoorsAndShit();
                            }
                        }
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame chooses the sprite column and Velocity.Z the row, so every role has a separate
            // inactive and active look.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + ((int)Velocity.Z * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, 6 + Zdepth);
        }
        /// <summary>
        /// Disarms and deactivates every tile and turns pressed Frame 2 tiles back to Frame 1.
        /// Frame 0 and Frame 3 tiles keep their frame, so the puzzle can be started again from a
        /// trigger tile. Every CloneSkeleton also gets a burst and is marked dead.
        /// </summary>
        void ResetPuzzle()
        {
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                {
                    ((MirrorPuzzleTile)Game1.CurrentLevel.LevelObjects[i]).Velocity.Y = 0;
                    ((MirrorPuzzleTile)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z = 0;

                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 2)
                    {
                        Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i] is CloneSkeleton)
                {
                    Vector3 pos = Game1.CurrentLevel.LevelObjects[i].Position;
                    Game1.makeParticleExplosion(pos, Color.White, 8, 5, 0.45f);
                    Game1.makeLightOrb(pos, 5, 0.45f, 0);

                    Game1.CurrentLevel.LevelObjects[i].Alive = false;
                }
            }
        }
        void OpenDoorsAndShit()
        {
            // Recording the level name is what Init checks on later loads. The Contains check
            // keeps the list free of duplicates.
            if (Game1.Globals.MirrorPuzzCompleted.Contains(Game1.LevelName) == false) Game1.Globals.MirrorPuzzCompleted.Add(Game1.LevelName);

            // One named level has its own reward: the camera pans to a fixed point and the
            // controller is told to drop a chest, with a global flag set to 1.
            if (Game1.LevelName == "mansion-20.tmx")
            {
                Game1.CamController.focusCameraOnTarget(new Vector2(704, 896), 1, 1.5f, false);
                Game1.CamController.DropChest = true;
                Game1.Globals.Mansion20Chest = 1;
            }
            else
            {
                bool camOverride = false;
                // The first CameraOverrideObject with this tile's IDNumber takes over. Its
                // Velocity.X and Velocity.Y are passed as the two numeric camera arguments, and
                // the controller gets the ID plus the OpenBoth and OnlyOpen flags.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                    {
                        Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                        Game1.CamController.IDNumber = IDNumber;
                        Game1.CamController.OpenBoth = true;
                        Game1.CamController.OnlyOpen = true;
                        camOverride = true;
                        break;
                    }
                }
                // Without an override, objects with the same IDNumber are opened directly.
                if (!camOverride)
                {
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber && Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                            {
                                // For a RaisingWall, opening means setting its Size.Y to 0.
                                Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                            }
                            else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                            {
                                // A DoorGate whose Velocity.Y is already 0 is left alone, so the
                                // camera shakes only for gates that actually change.
                                if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 0)
                                {
                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                                    Game1.Camera.Shake(8, 0.96f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
