/*
 * A floor plate that is pressed while a push block, draggable object, low pick-up object or the
 * player is on it. It acts on objects sharing its IDNumber whenever its pressed state changes.
 * Update rebuilds Frame from scratch each frame and compares it with the previous frame's value.
 * After a one-second start delay, a change either moves the camera to a matching
 * CameraOverrideObject or toggles matching RaisingWalls and DoorGates. It then marks matching
 * PuzzlePlatforms complete and resets matching pushed blocks. With isGroup set, only a press that
 * leaves every matching switch on counts.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class SwitchPressure : LevelObject
    {
        /// <summary>
        /// Frame from the previous Update, used to detect press and release edges.
        /// </summary>
        int oldFrame;
        /// <summary>
        /// Group mode: a press fires only when all switches sharing the ID are on, and a release
        /// never fires.
        /// </summary>
        public bool isGroup;
        /// <summary>
        /// Milliseconds after creation during which edges are ignored. oldFrame keeps updating, so
        /// a plate already pressed when the delay ends does not fire.
        /// </summary>
        int ignoreTimer = 1000;
        public SwitchPressure(Vector3 position)
        {
            Name     = "SwitchPressure";
            Position = position;
            Size     = new Vector3(16, 0, 16);
            Center   = new Vector2(0, 0);
            Collidable = true;
            TwoDimentional = true;

            if (Game1.USE_TAOS == false)
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
            else // Game1.USE_TAOS == true
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
        }

        public override void onCollision(string xz, Player entity) { }
        
        public override void Update(GameTime gameTime)
        {
            oldFrame = Frame;

            Frame = 0;
            // The detection box is the middle of the drawn tile, offset by Size and Size * 2 wide.
            // With Size 16 at X 100, the tile spans 100 to 164 and the box 116 to 148.
            Rectangle cBox = new Rectangle((int)Position.X + (int)Size.X, (int)Position.Z + (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);
            if (Row > 5)//IS OFF THE GROUND!
            {
                // In this variant only a push block counts, tested by its position plus 32 on both
                // axes.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is PushBlock)
                    {
                        if (cBox.Contains((int)Game1.CurrentLevel.LevelObjects[i].Position.X + 32, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z+32) == true)
                        {
                            Frame = 1;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    // On the ground, the plate is pressed by an overlapping draggable object, push
                    // block, or pick-up object lower than Y 16. The player presses it the same way
                    // below.
                    if (Game1.CurrentLevel.LevelObjects[i] is DragableGeneric || Game1.CurrentLevel.LevelObjects[i] is PushBlock ||
                        (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric && Game1.CurrentLevel.LevelObjects[i].Position.Y < 16))
                    {
                        Rectangle dBox = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (cBox.Intersects(dBox) == true)
                        {
                            Frame = 1;
                        }
                    }
                }
                Rectangle pBox = Game1.player.GetRectangle();
                if (pBox.Intersects(cBox) == true)
                {
                    
                    Frame = 1;
                }
            }

            if (ignoreTimer > 0)
            {
                ignoreTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                // While pressed after the delay, on-screen MineCarts in frame 2 are set to frame 1
                // every frame.
                if (Frame == 1)//KILLL CARTS ON PRESSURE PLATE
                {
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is MineCart && Game1.CurrentLevel.LevelObjects[i].OnScreen == true &&
                            Game1.CurrentLevel.LevelObjects[i].Frame == 2)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                        }
                    }
                }
                

                // Only an edge, pressed to released or released to pressed, goes on. A plate held
                // down does nothing more here.
                if (oldFrame == 1 && Frame == 0 || oldFrame == 0 && Frame == 1)
                {
                    bool check = true;
                    // A group press is blocked by any matching SwitchHit in row 3 whose truncated
                    // Velocity.Y isn't 4, any matching SwitchArrow in row 3, or any matching
                    // SwitchPressure not in frame 1. This plate already has Frame 1, so it passes
                    // its own test.
                    if (isGroup == true && Frame == 1)//MAKE SURE ALL SWITCHES ARE ON!!
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is SwitchHit &&
                                Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Row == 3 &&
                                (int)Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 4)
                            {
                                check = false;
                            }
                            if (Game1.CurrentLevel.LevelObjects[i] is SwitchArrow &&
                                Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Row == 3)
                            {
                                check = false;
                            }
                            if (Game1.CurrentLevel.LevelObjects[i] is SwitchPressure &&
                            Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Frame != 1)
                            {
                                check = false;
                            }
                        }
                    }
                    if (isGroup == true && Frame == 0)
                    {
                        check = false;
                    }

                    // Non-group plates fire on both edges, so stepping on and off toggles targets
                    // twice. For example, a DoorGate goes from Velocity.Y 0 to 1 on press and back
                    // to 0 on release.
                    if ((isGroup == true && check == true) || isGroup == false)
                    {
                        if (isGroup == true)
                        {
                            Game1.playSoundCue("blank148");
                        }
                        // The first CameraOverrideObject with this ID gets the camera focus. Its X
                        // and Z are the target, and its Velocity X and Y are the other two
                        // arguments. failed then skips the plate sound and the wall and gate
                        // toggles.
                        bool failed = false;
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject &&
                                Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                            {
                                Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X,
                                    Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X,
                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                                Game1.CamController.IDNumber = IDNumber;
                                Game1.CamController.OpenBoth = true;
                                failed = true;
                                break;
                            }
                        }

                        if (failed == false)
                        {
                            Game1.playSoundCue("pressurePlate");
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                // Every other object with the same ID is toggled. RaisingWall
                                // flips Size.Y between 0 and 1, with any positive value becoming
                                // 0; DoorGate flips Velocity.Y the same way.
                                if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber && Game1.CurrentLevel.LevelObjects[i] != this)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                    {
                                        if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 0)
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                                        }
                                        else
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 1;
                                        }
                                    }
                                    else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                    {
                                        if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0)
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                                        }
                                        else
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1;
                                        }
                                    }
                                }
                            }
                        }

                        // This pass runs whether or not the camera took over. Matching
                        // PuzzlePlatforms are marked complete with their flash restarted from 0.
                        // Matching PushBlocks in frame 1 go back to frame 0 and have Row raised by
                        // 10.
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform &&
                                Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                            {
                                ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).flashAlpha = true;
                                ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).flashAlphaAlpha = 0;
                                ((PuzzlePlatform)Game1.CurrentLevel.LevelObjects[i]).complete = true;
                            }
                            else if (Game1.CurrentLevel.LevelObjects[i] is PushBlock &&
                                Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Frame == 1)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Frame = 0;
                                Game1.CurrentLevel.LevelObjects[i].Row += 10;
                            }
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame picks the column and Row the row of 16 by 16 tiles, drawn at scale 4 at fixed
            // depth 4.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + Row * 16, 16, 16), Color.White, 0.0f, Center, 4, SpriteEffects.None, 4);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float draw_worldly = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
            {
                draw_worldly = (draw_worldly / 64) * 64;
            }
            draw_worldly = (draw_worldly / 4) * 4;

            // Editor preview always uses the first tile.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16), Color.White, 0.0f, Center, 4, SpriteEffects.None, 4);
        }
    }
}
