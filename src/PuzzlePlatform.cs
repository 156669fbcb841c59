/*
 * A floor tile in a step-on puzzle whose pieces are tied together by a shared IDNumber. Stepping
 * on an unlit tile and walking off fades in a white flash, at the end of which the tile lights up
 * (Frame 1). Once every tile with the same IDNumber is lit, a camera override in the group is
 * focused, or else linked walls and gates toggle. All tiles then flash again and settle on Frame
 * 2. Stepping onto a lit tile instead hands the group to the player's reset, and a Frame above 4
 * swaps the group's switches for stuck push blocks.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    public class PuzzlePlatform : LevelObject
    {
        /// <summary>
        /// Set on every tile of the group once all are lit; the next finished flash then locks the
        /// tile on Frame 2.
        /// </summary>
        public bool complete;
        public int waitCounter;
        /// <summary>
        /// True while the white overlay fades in. When it reaches full, the tile's state changes
        /// and the overlay fades back out.
        /// </summary>
        public bool flashAlpha;
        /// <summary>
        /// Overlay strength, stepped by 0.1 per update in both directions.
        /// </summary>
        public float flashAlphaAlpha;
        public float resetAlpha;
        /// <summary>
        /// The player has stepped onto this unlit tile; Draw tints it and Update watches for the
        /// player leaving.
        /// </summary>
        public bool steppingOn;

        public PuzzlePlatform(Vector3 position)
        {
            base.Name = "PuzzlePlatform";
            base.Position = position;
            base.Size = new Vector3(16f, 0f, 16f);
            base.TwoDimentional = true;
            base.Collidable = true;
            base.Enemy_Collidable = true;
            base.Velocity = new Vector3(0f, 0f, 0f);
            if (Game1.USE_TAOS)
            {
                base.TextureOffset = Game1.TextureOffsets[base.Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + base.Name);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // 16 by 16 cells at four times scale, with Frame picking the column. The flash and
            // step overlays are drawn at slightly higher depths so they stack over the tile.
            spriteBatch.Draw(base.Sprite, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(base.TextureOffset.X + (this.Frame * 0x10), base.TextureOffset.Y + (this.Row * 0x10), 0x10, 0x10), Color.White, 0f, new Vector2(), 4f, SpriteEffects.None, 2.132f);
            if (this.flashAlphaAlpha > 0f)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(0, 0, 0x10, 0x10), Color.White * this.flashAlphaAlpha, 0f, new Vector2(), 4f, SpriteEffects.None, 2.133f);
            }
            if (this.steppingOn)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(0, 0, 0x10, 0x10), Color.White * 0.2f, 0f, new Vector2(), 4f, SpriteEffects.None, 2.134f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Draws at a given position, always from the first sprite row.
            spriteBatch.Draw(base.Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(base.TextureOffset.X + this.Frame * 0x10, base.TextureOffset.Y, 0x10, 0x10), Color.White, 0f, new Vector2(), 4f, SpriteEffects.None, 2.13f);
        }

        public override void onCollision(string xz, Player entity)
        {
            // Only the player's X/Z point is tested, not the entity argument.
            if (base.GetRectangle().Contains((int) Game1.player.Position.X, (int) Game1.player.Position.Z))
            {
                // On an unlit tile with no flash running, the tile is just marked; the flash
                // starts when the player steps off.
                if ((this.Frame == 0) && (!this.steppingOn && !this.flashAlpha))
                {
                    this.steppingOn = true;
                }
                else if ((this.Frame == 1) && (Game1.player.StupidFuckingReseting == 0))
                {
                    Game1.playSoundCue("blank126");
                    Game1.Camera.Shake(12f, 0.98f);
                    Game1.makeLightOrb(Game1.player.Position, 10, 0.3f, 0f, 4f);
                    Game1.makeParticleExplosion(Game1.player.Position, Microsoft.Xna.Framework.Color.White, 50, 30, 0.5f);
                    Game1.fadeController.flashScreen_Lights(Microsoft.Xna.Framework.Color.White, null, 0f, 1f, 0.1f, true, 1);
                    Game1.player.DoStupidFuckingReset(base.IDNumber);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // A Frame above 4 triggers the whole group: each platform with this IDNumber locks on
            // Frame 2, and each push block with it is marked dead.
            if (this.Frame > 4)
            {
                this.Frame = 2;
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber == base.IDNumber)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Frame = 2;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is PushBlock)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;
                        }
                    }
                }
                // Each pressure switch in the group is replaced by a stuck push block at its
                // position, showing Frame 1, and the switch is marked dead.
                for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                {
                    if ((Game1.CurrentLevel.LevelObjects[j].IDNumber == base.IDNumber) && (Game1.CurrentLevel.LevelObjects[j] is SwitchPressure))
                    {
                        PushBlock item = new PushBlock(Game1.CurrentLevel.LevelObjects[j].Position) {
                            Row = 1,
                            Frame = 1,
                            stuck = true
                        };
                        Game1.CurrentLevel.LevelObjects.Add(item);
                        Game1.CurrentLevel.LevelObjects[j].Alive = false;
                    }
                }
                for (int k = 0; k < Game1.CurrentLevel.LevelObjects.Count; k++)
                {
                    if ((base.IDNumber == Game1.CurrentLevel.LevelObjects[k].IDNumber) && (Game1.CurrentLevel.LevelObjects[k] is DoorGate))
                    {
                        Game1.CurrentLevel.LevelObjects[k].Velocity.Y = 0f;
                    }
                }
            }
            // The flash starts only when the player leaves an unlit tile they were on, so the tile
            // lights after stepping off, not on touch.
            if ((this.steppingOn && (this.Frame == 0)) && !this.flashAlpha)
            {
                if (!base.GetRectangle().Contains((int) Game1.player.Position.X, (int) Game1.player.Position.Z))
                {
                    this.flashAlpha = true;
                    this.flashAlphaAlpha = 0f;
                }
            }
            if (this.flashAlpha)
            {
                // From 0, the overlay reaches full after about ten updates. The state change below
                // then runs once, since flashAlpha is cleared.
                if (this.flashAlphaAlpha < 1f)
                {
                    this.flashAlphaAlpha += 0.1f;
                }
                else
                {
                    this.flashAlpha = false;
                    // A completed tile locks on Frame 2 when its final flash ends.
                    if (this.complete)
                    {
                        // Only platforms not yet on frame 2 are recorded as permanent; the one
                        // level named here never is.
                        if ((this.Frame != 2) && (Game1.LevelName != "changingPuzzle.tmx"))
                        {
                            Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, base.Name, base.Position, 0));
                        }
                        this.Frame = 2;
                    }
                    else if (this.Frame == 0)
                    {
                        // A flash that ends on an unmarked unlit tile only marks it; one that ends
                        // on a marked tile lights it.
                        if (!this.steppingOn)
                        {
                            this.steppingOn = true;
                        }
                        else
                        {
                            this.Frame = 1;
                            Game1.playSoundCue("blank127");
                            // Group checks run only while StupidFuckingReseting is 0; a tile lit
                            // at other times lights without checking the group.
                            if (Game1.player.StupidFuckingReseting == 0)
                            {
                                bool allActivated = true;
                                // The group is solved when no platform with this IDNumber is still
                                // on Frame 0 or below.
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                {
                                    if (((Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform) && (Game1.CurrentLevel.LevelObjects[i].Frame < 1)) && (Game1.CurrentLevel.LevelObjects[i].IDNumber == base.IDNumber))
                                    {
                                        allActivated = false;
                                    }
                                }
                                if (allActivated)
                                {
                                    Game1.playSoundCue("blank148");
                                    bool cameraFocused = false;
                                    // A camera override in the group takes precedence: the camera
                                    // is sent to its X/Z, with its Velocity.X and Velocity.Y as
                                    // the two extra focus arguments, and no walls or gates are
                                    // toggled here.
                                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                    {
                                        if ((Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject) && (Game1.CurrentLevel.LevelObjects[i].IDNumber == base.IDNumber))
                                        {
                                            Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                                            Game1.CamController.IDNumber = base.IDNumber;
                                            Game1.CamController.OpenBoth = true;
                                            cameraFocused = true;
                                            break;
                                        }
                                    }
                                    if (!cameraFocused)
                                    {
                                        // Without an override, each RaisingWall in the group flips
                                        // Size.Y between 0 and 1 and each DoorGate flips
                                        // Velocity.Y between 0 and 1, shaking the camera when a
                                        // gate goes from positive to 0.
                                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                        {
                                            if ((base.IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber) && (Game1.CurrentLevel.LevelObjects[i] != this))
                                            {
                                                if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                                {
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 0f)
                                                    {
                                                        Game1.CurrentLevel.LevelObjects[i].Size.Y = 0f;
                                                    }
                                                    else
                                                    {
                                                        Game1.CurrentLevel.LevelObjects[i].Size.Y = 1f;
                                                    }
                                                }
                                                else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0f)
                                                    {
                                                        Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0f;
                                                        Game1.Camera.Shake(8f, 0.96f);
                                                    }
                                                    else
                                                    {
                                                        Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1f;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Every tile in the group, this one included, restarts its
                                    // flash with complete set, so each ends on Frame 2 once that
                                    // flash finishes.
                                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                    {
                                        if ((Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform) && (Game1.CurrentLevel.LevelObjects[i].IDNumber == base.IDNumber))
                                        {
                                            PuzzlePlatform platform = (PuzzlePlatform) Game1.CurrentLevel.LevelObjects[i];
                                            platform.flashAlpha = true;
                                            platform.flashAlphaAlpha = 0f;
                                            platform.complete = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if ((this.steppingOn && (this.Frame == 1)) && !this.complete)
                    {
                        this.Frame = 0;
                        this.steppingOn = false;
                    }
                }
            }
            else if (this.flashAlphaAlpha > 0f)
            {
                this.flashAlphaAlpha -= 0.1f;
            }
        }
    }
}
