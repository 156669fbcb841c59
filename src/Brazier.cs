/*
 * Three level objects tied to a cemetery cutscene share the LevelObject update and draw cycle. A
 * Brazier is lit through TurnOn, which records it in Game1.Perma_Objects and grows its flame with
 * the tweener. When no unlit Brazier remains and the active cutscene controller is a CS_Cemetery,
 * TurnOn calls AllLit on that controller. A CemeteryGate opens every gate in the level when the
 * player presses A in front of one. A CemeterySwitch draws only in debug mode; it captures a
 * nearby DragableGeneric, and once every switch in the level holds one it opens walls or hands the
 * opening to the camera controller.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Frame doubles as the lit flag: 0 is unlit and 1 is lit. Update, Draw and Draw_Lights animate
    /// the flame, spawn particles and add the glow only while it is above 0.
    /// </summary>
    public class Brazier : LevelObject
    {
        /// <summary>
        /// Index of the flame animation, cycling 1 through 7 once lit. It stays 0 until the first
        /// 100 ms tick after lighting.
        /// </summary>
        int flameFrame;

        /// <summary>
        /// Starts at 0, so no flame is visible until TurnOn tweens it to 4 and then to 4.4. Draw
        /// uses it as the flame sprite scale.
        /// </summary>
        public float flameScale;

        /// <summary>
        /// Fade factor for the glow in Draw_Lights. It rises by 0.05 on each lit update from 0 and
        /// stops once it reaches about 1, so the light fades in over roughly 20 updates.
        /// </summary>
        float tla;

        public Brazier(Vector3 position)
        {
            this.Name = "Brazier";
            this.Position = position;

            this.Velocity = new Vector3(0, 0, 0);
            // The footprint is 24 wide and 16 deep with zero height. The brazier blocks movement
            // and the player is not slid off it.
            this.Size = new Vector3(24, 0, 16);
            this.Collidable = true;
            this.PlayerSlideOff = false;

            // With USE_TAOS set, only an offset is looked up in Game1.TextureOffsets under
            // "Brazier.png"; otherwise a separate texture is loaded. The source rectangles in Draw
            // are built from TextureOffset either way.
            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener drives flameScale, and its time step is scaled by Game1.TimeDelta just
            // like the frame timer below.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (this.Frame > 0)
            {
                // Timer accumulates scaled milliseconds. Each time it passes 100 it is reset to 0,
                // dropping the leftover time, and the flame advances one frame.
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.Timer > 100)
                {
                    this.Timer = 0;
                    flameFrame++;

                    // Wraps 8 back to 1, so flame frame 0 is seen only before the first tick.
                    if (this.flameFrame > 7) this.flameFrame = 1;
                    // Particles spawn on frames 1 and 5, twice per seven-frame loop. Each time a
                    // fire particle appears within 16 pixels sideways and a white smoke particle
                    // within 20, both offset 48 on Y.
                    if (this.flameFrame == 1 || this.flameFrame == 5)
                    {
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-16, 16), 48, Game1.RandomNumber.Next(-4, 4)), Game1.GetRandomVelocity(0.5f, 1f, 0f, 1f), 0));
                        Game1.Particles.Add(new P_WhiteSmoke(Position + new Vector3(Game1.RandomNumber.Next(-20, 20), 48, 0), Game1.GetRandomVelocity(0.5f, 1f, 0f, 1f), 0, true));
                    }
                }

                if (tla < 1) tla += 0.05f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The base sprite uses 28x28 cells with Frame choosing the cell, so 0 draws the unlit
            // brazier and 1 the lit one. The layer depth is Position.Z plus Zdepth.
            spriteBatch.Draw(this.Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z),
                new Rectangle(this.TextureOffset.X + this.Frame * 28, this.TextureOffset.Y, 28, 28),
                Color.White,
                0.0f,
                new Vector2(14, 18),
                this.Scale,
                SpriteEffects.None,
                (int)this.Position.Z + this.Zdepth);

            if (this.Frame > 0)//light
            {
                // The flame is drawn 16 pixels higher, from 21x28 cells that start 56 pixels into
                // the sheet. Its depth is one greater than the base, and flameScale from the tween
                // sets its size.
                spriteBatch.Draw(this.Sprite,
                    new Vector2((int)this.Position.X, (int)this.Position.Z - 16),
                new Rectangle(this.TextureOffset.X + 56 + flameFrame * 21, this.TextureOffset.Y, 21, 28),
                    Color.White,
                    0.0f,
                new Vector2(11, 22),
                    flameScale,
                    SpriteEffects.None,
                    (int)this.Position.Z + 1 + this.Zdepth);
            }
        }

        /// <summary>
        /// Draws the brazier at the given position instead of Position, with fixed layer depth 4
        /// and no flame.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float mousePos = (int)Game1.Camera.Center.Y - (Game1.CameraHeight / 2) + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) mousePos = (mousePos / 16) * 16;

            spriteBatch.Draw(this.Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(this.TextureOffset.X + this.Frame * 28, this.TextureOffset.Y, 28, 28),
                Color.White,
                0.0f,
                new Vector2(14, 18),
                this.Scale,
                SpriteEffects.None,
                4);
        }

        /// <summary>
        /// Adds a glow while lit, using a 158x158 region of Game1.playersprite with its middle as
        /// origin. At scale 4.25 it is about 671 pixels across. Its opacity is tla * 0.7, so it
        /// fades in up to 0.7. Position.Y is subtracted, so a raised brazier also lifts its glow.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (this.Frame > 0)//light
            {
                spriteBatch.Draw(Game1.playersprite,
                new Vector2((int)Position.X,
                    (int)Position.Z - (int)Position.Y - 32),
                    new Rectangle(1889, 865, 158, 158),
                    Color.White * tla * 0.7f,
                    0.0f,
                    new Vector2(79, 79),
                    4.25f,
                    this.Se, 0);
            }
        }

        public void TurnOn()
        {
            // The Frame == 0 guard makes lighting one-shot. Later calls do nothing, so the sound,
            // particles and Perma_Objects entry happen once per brazier.
            if (Frame == 0)
            {
                Frame = 1;
                Game1.playSoundCue("blank134");
                Game1.makeParticleExplosion_Circle(this.Position + new Vector3(0, 32, 0), Color.Yellow, 8, 8);
                // Records the lit brazier in Game1.Perma_Objects by level name, object name and
                // position.
                Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
                // flameScale tweens from its current value (0 on first light) to 4 over 0.8
                // seconds with a BackOut ease. On completion, a second 0.8-second tween settles it
                // at 4.4.
                tweener
                    .Tween(this, new { flameScale = 4 }, 0.8f)
                    .Ease(Ease.BackOut)
                    .OnComplete(delegate
                    {
                        tweener
                            .Tween(this, new { flameScale = 4.4f }, 0.8f)
                            .Ease(Ease.BackOut);
                    });

                // Frame was already set to 1 above, so this brazier counts as lit. allLit stays
                // true only if no Brazier in the current level has Frame 0.
                bool allLit = true;
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is Brazier && Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                    {
                        allLit = false;
                    }
                }
                // AllLit is called only while the cutscene controller is a CS_Cemetery. Lighting
                // the last brazier under any other controller just leaves all braziers lit.
                if (allLit && Game1.CutSceneController != null && Game1.CutSceneController is CS_Cemetery)
                {
                    (Game1.CutSceneController as CS_Cemetery).AllLit();
                }
            }
        }
    }

    /// <summary>
    /// Frame 0 is closed and blocks movement. Frames 1 to 5 play the opening animation and frame 6
    /// is the final open frame; from frame 1 on the gate is not collidable.
    /// </summary>
    public class CemeteryGate : LevelObject
    {
        public CemeteryGate(Vector3 position)
        {
            this.Name = "CemeteryGate";
            this.Position = position;

            this.Velocity = new Vector3(0, 0, 0);
            this.Size = new Vector3(32, 0, 16);
            this.Collidable = true;
            this.PlayerSlideOff = false;

            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            // Unlike in Brazier, neither this tweener step nor the opening timer below is scaled
            // by Game1.TimeDelta.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (this.Frame > 0 && this.Frame < 6)
            {
                this.Timer += gameTime.ElapsedGameTime.Milliseconds;
                // With an 80 ms threshold, going from frame 1 to frame 6 takes five ticks, a
                // little over 0.4 seconds. The slash sound plays as the gate leaves frame 1.
                if (this.Timer > 80)
                {
                    if (Frame == 1)
                    {
                        Game1.playSoundCue("slash_6");
                    }

                    this.Timer = 0;
                    this.Frame++;

                    // The Perma_Objects entry is written when the animation reaches frame 3,
                    // partway through opening.
                    if (Frame == 3)
                    {
                        Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
                    }
                }
            }

            if (Frame == 0)
            {
                this.Collidable = true;
                // The interaction area is the gate rectangle shifted 32 pixels in Y. The player
                // must overlap it with Direction 1 to get the open prompt.
                Rectangle gateRect = GetRectangle();
                gateRect.Y += 32;
                if (gateRect.Intersects(Game1.player.GetRectangle()) && Game1.player.Direction == 1)
                {
                    Game1.player.ShowOpenButton = true;

                    // The A press counts only while noDialogBuffer is below 1. A Shield or Bow
                    // animation is cleared from the player first.
                    if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1)
                    {
                        if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
                        {
                            Game1.player.ClearPlayer();
                        }

                        // Every CemeteryGate in the level is set to frame 1, so one press opens
                        // all gates together. Each gate then runs its own animation and writes its
                        // own Perma_Objects entry.
                        Game1.CurrentLevel.LevelObjects.ForEach(lo =>
                        {
                            if (lo is CemeteryGate) lo.Frame = 1;
                        });
                    }
                }
            }

            else
            {
                this.Collidable = false;
            }

            // Velocity starts at zero, so the gate draws unmirrored unless its Velocity.X is set
            // to a nonzero value.
            if (this.Velocity.X == 0)
                this.Se = SpriteEffects.None;
            else
                this.Se = SpriteEffects.FlipHorizontally;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Gate cells are 57x66, indexed by Frame, with the origin at (30, 52).
            spriteBatch.Draw(this.Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z),
                new Rectangle(this.TextureOffset.X + this.Frame * 57, this.TextureOffset.Y, 57, 66),
                Color.White,
                0.0f,
                new Vector2(30, 52),
                this.Scale,
                this.Se,
                (int)this.Position.Z + this.Zdepth);
        }

        /// <summary>
        /// Always draws frame 0, unmirrored, at the given position with layer depth 4.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float mousePos = (int)Game1.Camera.Center.Y - (Game1.CameraHeight / 2) + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) mousePos = (mousePos / 16) * 16;

            spriteBatch.Draw(this.Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 57, 66),
                Color.White,
                0.0f,
                new Vector2(30, 52),
                this.Scale, SpriteEffects.None,
                4);
        }
    }

    /// <summary>
    /// A 16x16 floor trigger with no sprite of its own. Once set, its locked flag is never cleared
    /// in this class.
    /// </summary>
    public class CemeterySwitch : LevelObject
    {
        public bool locked;

        /// <summary>
        /// Counts down over the first five updates. Until it reaches 0, a block landing on the
        /// switch snaps into place silently, so blocks already on switches at level start make no
        /// sound, shake or shockwave.
        /// </summary>
        int ignoreSFX = 5;

        public CemeterySwitch(Vector3 position)
        {
            this.Name = "CemeterySwitch";
            this.Position = position;

            this.Size = new Vector3(16, 0, 16);
            this.TwoDimentional = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreSFX > 0)
            {
                ignoreSFX--;
            }

            // Once locked, the switch skips the scan entirely.
            if (!locked)
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    // Any DragableGeneric within 20 pixels of the switch centre, measured in X/Z,
                    // locks it.
                    if (Game1.CurrentLevel.LevelObjects[i] is DragableGeneric && Vector2.Distance(Game1.CurrentLevel.LevelObjects[i].PositionV2(), PositionV2()) < 20)
                    {
                        locked = true;

                        // If the block is not already headed to the switch, it stops being
                        // dragged, can no longer be dragged, and has its MoveToPosition set to the
                        // switch position so it moves there.
                        if ((Game1.CurrentLevel.LevelObjects[i] as DragableGeneric).MoveToPosition != this.PositionV2())
                        {
                            (Game1.CurrentLevel.LevelObjects[i] as DragableGeneric).Draggable = false;
                            (Game1.CurrentLevel.LevelObjects[i] as DragableGeneric).Dragging = false;
                            (Game1.CurrentLevel.LevelObjects[i] as DragableGeneric).MoveToPosition = this.PositionV2();
                            if (ignoreSFX < 1)
                            {
                                Game1.playSoundCue("pressurePlate");
                                Game1.Camera.Shake(8, 0.96f);
                                Game1.Particles.Add(new T_Shockwave(this.Position, 16, 16, 10));
                            }
                        }

                        // This switch was just locked, so the check succeeds on the last switch to
                        // receive a block, and that switch opens the doors.
                        bool allLocked = true;
                        foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                        {
                            if (lo is CemeterySwitch && !(lo as CemeterySwitch).locked) allLocked = false;
                        }

                        if (allLocked)
                        {
                            this.OpenDoorsAndShit();

                            foreach (LevelObject lol in Game1.CurrentLevel.LevelObjects)
                            {
                                if (lol is CemeterySwitch)
                                {
                                    // Every switch position is recorded under Game1.LevelName with
                                    // this switch's Name.
                                    Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, this.Name, lol.Position, 0));
                                }
                            }
                        }
                    }
                }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn only in debug mode: a translucent 16x16 square scaled by 4 to 64x64. Its
            // corner sits 32 pixels up and left of Position, so it is centred there, and the label
            // goes at its centre (+Size*2 = +32). Both use layer depths near 6000.
            if (Game1.objectEditor.debugging)
            {
                //debugging hitbox
                spriteBatch.Draw(Game1.square,
                    new Vector2((int)this.Position.X - 32, (int)this.Position.Z - 32),
                    new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                    Color.White * 0.3f,
                    0,
                    Vector2.Zero,
                    4f,
                    SpriteEffects.None,
                    5997f);
                spriteBatch.DrawString(Game1.font0b,
                    "Cmtry\nSwitch",
                    new Vector2((int)this.Position.X - 32, (int)this.Position.Z - 32) + new Vector2(Size.X * 2, Size.Z * 2),
                    Color.Black,
                    0,
                    Game1.font0b.MeasureString("Cmtry\nSwitch") / 2,
                    1f,
                    SpriteEffects.None,
                    5999.1f);
            }
        }

        /// <summary>
        /// The same marker as the debug Draw, but drawn unconditionally at the given position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square,
                new Vector2((int)position.X - 32, (int)position.Y - 32),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                Color.White * 0.3f,
                0,
                Vector2.Zero,
                4f,
                SpriteEffects.None,
                5999f);
            spriteBatch.DrawString(Game1.font0b,
                "Cmtry\nSwitch",
                 new Vector2((int)position.X - 32, (int)position.Y - 32) + new Vector2(Size.X * 2, Size.Z * 2),
                Color.Black,
                0,
                Game1.font0b.MeasureString("Cmtry\nSwitch") / 2,
                1f,
                SpriteEffects.None,
                5999.1f);
        }

        /// <summary>
        /// Targets are matched by IDNumber, and a CameraOverrideObject with the same ID takes
        /// precedence. The camera controller is pointed at its X/Z position, given its Velocity.X
        /// and Velocity.Y as the other two arguments, and handed this IDNumber with OpenBoth set.
        /// Only the first match is used.
        /// </summary>
        private void OpenDoorsAndShit()
        {
            bool first = false;

            for (int oo = 0; oo < Game1.CurrentLevel.LevelObjects.Count; oo++)
            {
                if (Game1.CurrentLevel.LevelObjects[oo] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[oo].IDNumber == this.IDNumber)
                {
                    Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[oo].Position.X, Game1.CurrentLevel.LevelObjects[oo].Position.Z), Game1.CurrentLevel.LevelObjects[oo].Velocity.X, Game1.CurrentLevel.LevelObjects[oo].Velocity.Y);
                    Game1.CamController.IDNumber = IDNumber;
                    Game1.CamController.OpenBoth = true;
                    first = true;
                    break;
                }
            }

            //openNormalWalls
            if (!first)
            {
                // Without a matching camera override, objects with the same IDNumber are opened
                // directly. A RaisingWall gets Size.Y 0, and a DoorGate gets Velocity.Y 0 along
                // with a camera shake for each gate found.
                for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                {
                    if (this.IDNumber == Game1.CurrentLevel.LevelObjects[j].IDNumber && Game1.CurrentLevel.LevelObjects[j] != this)
                    {
                        if (Game1.CurrentLevel.LevelObjects[j] is RaisingWall)
                        {
                            Game1.CurrentLevel.LevelObjects[j].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[j] is DoorGate)
                        {
                            Game1.CurrentLevel.LevelObjects[j].Velocity.Y = 0;
                            Game1.Camera.Shake(8, 0.96f);
                        }
                    }
                }
            }
        }
    }
}
