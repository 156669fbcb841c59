/*
 * A collidable level prop that draws a landing stand and, above it, a hot-air balloon whose
 * arrival, boarding, departure and passengers are staged as chains of tweens and timers on the
 * object's tweener. Update has to run every frame because it advances that tweener. It also
 * records the level in Teleporters_Found once the stand comes into view, and it cycles the three
 * flag animations. The sequence methods set balloonState, the passenger flags and the balloon
 * coordinates, and Draw reads those fields to decide what to render. onCollision offers the travel
 * map only while balloonState is 0, so the offer is withheld while a balloon sequence holds a
 * higher state.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>Represents a balloon stand object in the game that allows players to interact with and travel between teleporter areas.</summary>
    /// <seealso cref="LevelObject"/>
    public class BalloonStand : LevelObject
    {
        /// <summary>The X-coordinate position of the balloon.</summary>
        private float balloonX;

        /// <summary>The Y-coordinate position of the balloon.</summary>
        private float balloonY;

        /// <summary>The Z-coordinate position of the balloon.</summary>
        private float balloonZ;

        /// <summary>The scale of the balloon shadow.</summary>
        private float balloonShadowScale = 8f;

        /// <summary>The opacity level of the balloon shadow.</summary>
        private float balloonShadowAlpha = -0.1f;

        /// <summary>The current state of the balloon, where 0=hidden, 1=arriving or leaving, 2=landed, 3=flying away.</summary>
        private int balloonState;

        /// <summary>Indicates whether Lily is in the balloon.</summary>
        private bool lilyIn;

        /// <summary>Indicates whether Wizard is in the balloon.</summary>
        private bool wizIn;

        /// <summary>Indicates whether Bard is in the balloon.</summary>
        public bool bardIn;

        /// <summary>The offset for the balloon scale.</summary>
        private float balloonScaleOffset;

        /// <summary>Controls whether to hide the stand.</summary>
        public bool hideStand;

        /// <summary>The z-value, used for the draw-layer.</summary>
        private float zadd = -20f;

        /// <summary>The animation frame of each flag.</summary>
        private int[] flagFrames = new int[] { 2, 3, 1 };

        /// <summary>The animation timer of each flag.</summary>
        private int[] flagTimers = new int[] { 50, 10, 0 };

        /// <summary>Gets or sets a value indicating whether interactions attempting to talk are disabled. While true, no dialogs will play.</summary>
        private bool disableTalk;

        /// <summary>Initializes a new instance of the <see cref="BalloonStand"/> class.</summary>
        /// <param name="position">The position of the balloon stand.</param>
        public BalloonStand(Vector3 position)
        {
            // Name is also the key into TextureOffsets and the asset name in the content path, so
            // changing it changes which graphics load.
            this.Name = "BalloonStand";
            this.Position = position;
            this.Size = new Vector3(24f, 0f, 12f);
            this.Collidable = true;
            // FrameSize and Center apply only to the stand frame in Draw; every balloon part uses
            // its own hard-coded source rectangle and origin.
            this.FrameSize = new Point(46, 45);
            this.Center = new Vector2(23f, 25f);
            // With USE_TAOS, graphics come from a shared sheet at TextureOffset and Sprite is not
            // loaded here. Otherwise a dedicated texture is loaded and TextureOffset is not set
            // here. Either way, every source rectangle in Draw is offset from TextureOffset.
            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }

            // Reflect with Repeat(-1) keeps z swinging toward 0.25 and back over four-second legs
            // for the object's lifetime, but only while Update feeds the tweener.
            this.tweener.Tween(this, new { z = 0.25f }, 4f, 0.1f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        /// <summary>Initializes the balloon.</summary>
        public override void Init()
        {
            // Engineer_State 0 starts the level with the wizard already landed in the balloon. Any
            // other value leaves the balloon hidden in state 0.
            if (Game1.Globals.Engineer_State == 0)
            {
                this.WizInBalloon();
            }
        }

        /// <summary>Handles collisions with objects that can activate the balloon or interact with it.</summary>
        /// <param name="xz">The position, in the form of "x" or "z", that the collision is being handled.</param>
        /// <param name="entity">The entity to process the collision against.</param>
        public override void onCollision(string xz, Player entity)
        {
            // Both prompts require Direction 1. The travel prompt also needs state 0, which means
            // no balloon is in play.
            if (this.balloonState == 0 && Game1.player.Direction == 1)
            {
                Game1.player.ShowTeleportButton = true;
                // A opens the pause screen's travel map, where a found stand calls the balloon.
                if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1 && !Game1.player.RemovePlayerControls)
                {
                    Game1.Pauser.PressedPause();
                    Game1.Pauser.ShowTeleportMap = true;
                }
            }
            else if (this.wizIn && Game1.player.Direction == 1 && this.balloonState == 2 && !this.disableTalk)
            {
                // The talk prompt needs the wizard aboard a landed balloon (state 2) with
                // disableTalk clear. Because it requires state 2, it can never appear together
                // with the travel prompt.
                Game1.player.ShowDialogButton = true;
            }
        }

        /// <summary>Updates the balloon's state and the teleporter found flags state.</summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // Every tween and timer this class starts advances only here, so if Update stops being
            // called, the balloon sequences and their callbacks freeze.
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Discovery happens once per level, because after the level name is added the Contains
            // test skips this block. A hidden stand is never discovered.
            if (!Game1.Globals.Teleporters_Found.Contains(Game1.LevelName) && !this.hideStand)
            {
                // The view rectangle is the screen around the camera centre, shrunk by 64 pixels
                // on every side. For example, a 1280 by 720 screen centred on (1000, 500) gives x
                // 424, y 204, width 1152 and height 592.
                var gameScreen = new Rectangle((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2) + 64, (int)Game1.Camera.Center.Y - (Game1.ScreenHeight / 2) + 64, Game1.ScreenWidth - 128, Game1.ScreenHeight - 128);
                // Position.Z serves as the screen's vertical axis, matching how Draw places the
                // stand at (X, Z).
                if (gameScreen.Contains((int)this.Position.X, (int)this.Position.Z))
                {
                    Game1.Globals.Teleporters_Found.Add(Game1.LevelName);
                    Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewBalloon, 1);
                    Game1.playSoundCue("blank204");
                    System.Console.WriteLine("FOUND balloon pad");
                }
            }

            // Each flag keeps its own timer and frame. The differing start values (frames 2, 3, 1
            // and timers 50, 10, 0) keep the three flags out of step.
            for (var i = 0; i < 3; i++)
            {
                // Elapsed milliseconds are scaled by TimeDelta and truncated to an int, so a 16 ms
                // update at TimeDelta 1 adds 16.
                this.flagTimers[i] += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Past 175 the timer restarts at 0 and drops the excess. At 16 ms per update, each
                // frame therefore lasts 11 updates (176 ms).
                if (this.flagTimers[i] > 175)
                {
                    this.flagTimers[i] = 0;
                    this.flagFrames[i]++;
                    // Frames run from 0 to 3 and then wrap, matching the four 14-pixel cells per
                    // flag that Draw reads.
                    if (this.flagFrames[i] > 3)
                    {
                        this.flagFrames[i] = 0;
                    }
                }
            }
        }

        /// <summary>Draws the balloon graphics.</summary>
        /// <param name="spriteBatch">Contains graphics state for rendering.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // hideStand hides only the stand sprite. The balloon and its shadow below still draw
            // whenever balloonState is above 0.
            if (!this.hideStand)
            {
                // Depth is Position.Z plus zadd plus a fixed offset plus Zdepth. The offset of -18
                // here and the offsets of -17 to -10 on the balloon parts set how all pieces drawn
                // by this method layer against each other.
                spriteBatch.Draw(
                    this.Sprite,
                    new Vector2((int)this.Position.X, (int)this.Position.Z),
                    new Rectangle(this.TextureOffset.X + (this.Frame * this.FrameSize.X), this.TextureOffset.Y, this.FrameSize.X, this.FrameSize.Y),
                    Color.White,
                    0f,
                    this.Center,
                    this.Scale,
                    this.Se,
                    this.Position.Z + this.zadd - 18f + this.Zdepth);
            }

            // balloonY is the height above the stand, since each part is drawn at balloonZ minus
            // balloonY. Drawing stops at 680, short of the 700 that the rising tweens reach, and
            // it never happens in state 0.
            if (this.balloonState > 0 && this.balloonY < 680f)
            {
                // The envelope's scale is 4 plus balloonScaleOffset. That gives 8 after the
                // arrival tween to 4, and 12 after the departure tween to 8.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + 1, this.TextureOffset.Y + 78, 108, 99), Color.White * this.Alpha, 0f, new Vector2(53f, 132f), 4f + this.balloonScaleOffset, this.Se, this.Position.Z + this.zadd - 11f + this.Zdepth);
                // This piece is lifted 36 pixels per unit of balloonScaleOffset, so its height
                // follows the envelope's scale; at offset 4 it sits 144 pixels higher.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY - (this.balloonScaleOffset * 36)), new Rectangle(this.TextureOffset.X + 1, this.TextureOffset.Y + 49, 13, 13), Color.White * this.Alpha, 0f, new Vector2(5f, 37f), 4f, this.Se, this.Position.Z + this.zadd - 13f + this.Zdepth);
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + 112, this.TextureOffset.Y + 80, 92, 73), Color.White * this.Alpha, 0f, new Vector2(46f, 73f), 4f, this.Se, this.Position.Z + this.zadd - 12f + this.Zdepth);
                for (var i = 0; i < 3; i++)
                {
                    // Flag i reads its own strip starting at i times 56 (four 14-pixel frames)
                    // plus its frame times 14, so flag 2 on frame 3 reads from x 154. Each flag's
                    // origin shifts by 4 and 9 pixels per index. The flags are always flipped
                    // horizontally, whatever Se holds.
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + (this.flagFrames[i] * 14) + (i * 56), this.TextureOffset.Y + 178, 14, 7), Color.White * this.Alpha, 0f, new Vector2(43 - (i * 4), 44 - (i * 9)), 4f, SpriteEffects.FlipHorizontally, this.Position.Z + this.zadd - 13f + this.Zdepth);
                }

                if (this.lilyIn)
                {
                    // Lily's sprite is tinted plain white instead of by Alpha, so it stays opaque
                    // while the other parts fade.
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + 16, this.TextureOffset.Y + 48, 32, 16), Color.White, 0f, new Vector2(15f, 28f), 4f, this.Se, this.Position.Z + this.zadd - 10f + this.Zdepth);
                }

                if (this.wizIn)
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + 112, this.TextureOffset.Y + 156, 32, 20), Color.White * this.Alpha, 0f, new Vector2(16f, 32f), 4f, this.Se, this.Position.Z + this.zadd - 10f + this.Zdepth);
                }

                if (this.bardIn)
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.balloonX, (int)this.balloonZ - (int)this.balloonY), new Rectangle(this.TextureOffset.X + 112 + 32, this.TextureOffset.Y + 156, 32, 20), Color.White * this.Alpha, 0f, new Vector2(16f, 32f), 4f, this.Se, this.Position.Z + this.zadd - 10f + this.Zdepth);
                }

                // The shadow stays on the ground, 48 pixels above the stand's Z. It is tinted by
                // balloonShadowAlpha, which the sequences tween between -0.1 and 0.5.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - 48), new Rectangle(this.TextureOffset.X + 49, this.TextureOffset.Y + 1, 156, 75), Color.White * this.balloonShadowAlpha, 0f, new Vector2(156, 75) / 2, this.balloonShadowScale, this.Se, this.Position.Z + this.zadd - 17f + this.Zdepth);
            }
        }

        /// <summary>Calls the balloon and lets the player hop in.</summary>
        public void CallBalloon()
        {
            // Controls stay removed for the whole trip, because nothing in this method gives them
            // back.
            Game1.player.RemovePlayerControls = true;
            this.balloonState = 1;
            this.balloonX = (int)this.Position.X;
            this.balloonZ = (int)this.Position.Z;
            this.balloonY = 550f;
            this.tweener.Timer(1f, 0f).OnComplete(() => { Game1.playSoundCue("blank154"); });
            // Alpha is reset here because WizGoUp and BardLeave tween it to 0, which would
            // otherwise leave the balloon invisible.
            this.Alpha = 1f;
            Game1.playSoundCue("blank204");
            // Every later step hangs off this 3 s descent. Measured from the call, the balloon
            // lands at 3 s, the player jumps at 3.5 s, Lily is aboard at 3.8 s, the balloon rises
            // at 5.5 s and the screen fades at 6 s.
            this.tweener.Tween(this, new { balloonY = 0 }, 3f, 0f).Ease(Ease.SineInOut).OnComplete(() =>
            {
                Game1.playSoundCue("blank146");
                Game1.Camera.Shake(8f, 0.98f);
                this.tweener.Timer(0.5f, 0f).OnComplete(() =>
                {
                    Game1.player.Velocity.Y = 6;
                    Game1.player.Velocity.Z = -4;
                    Game1.player.CurrentAnimation = Player.Animations.Jump_Up;
                    Game1.playSoundCue("hop_6");
                    this.tweener.Timer(0.3f, 0f).OnComplete(() =>
                    {
                        Game1.playSoundCue("land");
                        this.balloonState = 2;
                        this.lilyIn = true;
                        // Once aboard, the player is frozen and hidden, and the lilyIn sprite
                        // drawn in the basket is what shows them. GetOffBalloon clears both flags
                        // again.
                        Game1.player.StopUpdating = true;
                        Game1.player.StopDrawing = true;
                        Game1.Particles.Add(new CampFire(Game1.player.Position));
                    });
                    this.tweener.Timer(1f, 0f).OnComplete(() =>
                    {
                        // The nested one-second timers put two seconds between the jump and the
                        // rise.
                        this.tweener.Timer(1f, 0f).OnComplete(() =>
                        {
                            Game1.playSoundCue("blank154");
                            // State 3 holds through the rise. Draw stops once balloonY passes 680,
                            // but the state is not returned to 0 here.
                            this.balloonState = 3;
                            this.tweener.Tween(this, new { balloonY = 700 }, 4f, 0f).Ease(Ease.SineInOut);
                            this.tweener.Tween(this, new { balloonScaleOffset = 8 }, 4f, 0f).Ease(Ease.SineInOut);
                            this.tweener.Tween(this, new { balloonShadowAlpha = -0.1f }, 4f, 0f).Ease(Ease.SineInOut);
                        });
                        Game1.playSoundCue("blank204");
                    });

                    this.tweener.Timer(2.5f, 0f).OnComplete(() =>
                    {
                        // The screen fade starts while the balloon is still rising.
                        Game1.FadeAlpha = 1;
                        Game1.FadeOut = true;
                    });
                });
            });
            // These start values are set before the tweens below are created, so the shadow fades
            // in from 0 at scale 8 during the descent. balloonScaleOffset is not reset, so it
            // grows from whatever value it holds to 4.
            this.balloonShadowAlpha = 0f;
            this.balloonShadowScale = 8f;
            this.tweener.Tween(this, new { balloonScaleOffset = 4 }, 3f, 0f).Ease(Ease.SineInOut);
            this.tweener.Tween(this, new { balloonShadowAlpha = 0.5f }, 3f, 0f).Ease(Ease.SineInOut);
        }

        /// <summary>Get off of the balloon. The balloon lands, Lily hops out and the balloon rises again.</summary>
        public void GetOffBalloon()
        {
            // Nothing here sets StopDrawing. If it is still set from boarding, the player stays
            // hidden at the stand until the hop out clears it.
            Game1.player.RemovePlayerControls = true;
            Game1.player.Position = this.Position + new Vector3(0, 0, 0);
            // The descent runs in state 3 rather than state 1, and Draw treats both the same. With
            // neither state being 0 or 2, onCollision shows no prompt during the descent.
            this.balloonState = 3;
            this.balloonX = (int)this.Position.X;
            this.balloonZ = (int)this.Position.Z;
            this.balloonY = 550f;
            this.lilyIn = true;
            Game1.playSoundCue("blank154");
            // Measured from the call, the balloon lands at 3 s, Lily hops out at 3.5 s, controls
            // return and the rise starts at 4 s, and the state returns to 0 at 8 s, when the 4 s
            // rise has ended.
            this.tweener.Tween(this, new { balloonY = 0 }, 3f, 0f).Ease(Ease.SineInOut).OnComplete(() =>
            {
                Game1.playSoundCue("blank146");
                Game1.Camera.Shake(8f, 0.98f);
                this.tweener.Timer(0.5f, 0f).OnComplete(() =>
                {
                    this.lilyIn = false;
                    Game1.player.StopUpdating = false;
                    Game1.player.StopDrawing = false;
                    Game1.player.Direction = 3;
                    // The player lands just in front of the stand, at the same X, height 0 and 32
                    // units less Z, facing direction 3 with a downward flip.
                    Game1.player.Position.X = (int)this.Position.X;
                    Game1.player.Position.Y = 0;
                    Game1.player.Position.Z = (int)this.Position.Z - 32;
                    Game1.player.Velocity.Y = 2;
                    Game1.player.FlipDirection = 3;
                    Game1.player.FlippingAmount = 4;
                    Game1.player.FlipBig = false;
                    Game1.player.CurrentAnimation = Player.Animations.Flip_Down;
                    Game1.playSoundCue("hop_6");
                });

                this.tweener.Timer(1f, 0f).OnComplete(() =>
                {
                    Game1.playSoundCue("blank154");
                    Game1.playSoundCue("blank204");
                    // Controls return as the balloon lifts off, half a second after the hop out.
                    Game1.player.RemovePlayerControls = false;

                    this.balloonState = 1;
                    this.tweener.Tween(this, new { balloonY = 700 }, 4f, 0f).Ease(Ease.SineInOut);
                    this.tweener.Tween(this, new { balloonScaleOffset = 8 }, 4f, 0f).Ease(Ease.SineInOut);
                    this.tweener.Tween(this, new { balloonShadowAlpha = -0.1f }, 4f, 0f).Ease(Ease.SineInOut);
                });

                this.tweener.Timer(5f, 0f).OnComplete(() =>
                {
                    // Returning to state 0 stops the balloon drawing and lets onCollision offer
                    // travel again.
                    this.balloonState = 0;
                });
            });
            // As in CallBalloon, the shadow is reset before its tweens are created, so it fades in
            // from 0 while the balloon descends.
            this.balloonShadowAlpha = 0f;
            this.balloonShadowScale = 8f;
            this.tweener.Tween(this, new { balloonScaleOffset = 4 }, 3f, 0f).Ease(Ease.SineInOut);
            this.tweener.Tween(this, new { balloonShadowAlpha = 0.5f }, 3f, 0f).Ease(Ease.SineInOut);
        }

        // ===== NPC SPECIFIC STUFF =====

        /// <summary>Puts the Wizard in the balloon.</summary>
        public void WizInBalloon()
        {
            // The balloon is placed straight into the landed state, with no tweens, on the ground
            // with a half-opacity shadow at scale 4. balloonScaleOffset is not set, so the
            // envelope draws at 4 plus its current offset.
            this.wizIn = true;
            this.balloonX = (int)this.Position.X;
            this.balloonY = 0;
            this.balloonZ = (int)this.Position.Z;
            this.balloonShadowAlpha = 0.5f;
            this.balloonShadowScale = 4f;
            this.balloonState = 2;
        }

        /// <summary>Wizard goes up with the balloon.</summary>
        public void WizGoUp()
        {
            // The timeline runs a sound at 0.1 s, starts the 4 s rise at 0.6 s, fades Alpha from
            // 3.6 s to 4.1 s, and clears the balloon at 4.5 s.
            this.tweener.Timer(0.1f, 0f).OnComplete(() =>
            {
                Game1.playSoundCue("blank204");
                this.tweener.Timer(0.5f, 0f).OnComplete(() =>
                {
                    this.balloonState = 3;
                    Game1.playSoundCue("blank154");
                    this.tweener.Tween(this, new { balloonY = 700 }, 4f, 0f).Ease(Ease.SineInOut);
                    this.tweener.Tween(this, new { Alpha = 0 }, 0.5f, 3f);
                    this.tweener.Tween(this, new { balloonScaleOffset = 8 }, 4f, 0f).Ease(Ease.SineInOut);
                    this.tweener.Tween(this, new { balloonShadowAlpha = -0.1f }, 4f, 0f).Ease(Ease.SineInOut);
                });
            });

            // This timer runs independently of the rise, so state 0 and a cleared wizIn arrive
            // while the rise still has 0.1 s left. From then on Draw hides the balloon and
            // onCollision offers travel again.
            this.tweener.Timer(4.5f, 0f).OnComplete(() =>
            {
                this.balloonState = 0;
                this.wizIn = false;
            });
        }

        /// <summary>(Cutscene) Calls the balloon for Bard.</summary>
        public void CallBalloonForBard()
        {
            // This mirrors CallBalloon's descent, including the Alpha reset, but it leaves player
            // controls untouched and boards no player.
            this.Alpha = 1f;
            this.balloonState = 1;
            this.balloonX = (int)this.Position.X;
            this.balloonZ = (int)this.Position.Z;
            this.balloonY = 550f;
            Game1.playSoundCue("blank154");
            Game1.playSoundCue("blank204");

            this.tweener.Tween(this, new { balloonY = 0 }, 3f, 0f).Ease(Ease.SineInOut).OnComplete(() =>
            {
                Game1.playSoundCue("blank146");
                Game1.Camera.Shake(8f, 0.98f);
                this.tweener.Timer(0.5f, 0f).OnComplete(() =>
                {
                    // Half a second after landing, boarding is handed to the active cutscene, but
                    // only when it is a CS_BardProtect. Otherwise nothing follows here and the
                    // balloon stays landed in state 1.
                    if (Game1.CutSceneController != null && Game1.CutSceneController is CS_BardProtect)
                    {
                        ((CS_BardProtect)Game1.CutSceneController).BardHopInBalloon();
                    }
                });
            });
            this.balloonShadowAlpha = 0f;
            this.balloonShadowScale = 8f;
            this.tweener.Tween(this, new { balloonScaleOffset = 4 }, 3f, 0f).Ease(Ease.SineInOut);
            this.tweener.Tween(this, new { balloonShadowAlpha = 0.5f }, 3f, 0f).Ease(Ease.SineInOut);
        }

        /// <summary>Bard has left. Rises the balloon.</summary>
        public void BardLeave()
        {
            // The rise uses SineIn, which accelerates from rest, unlike the SineInOut of the other
            // departures. When it completes after 4 s, Alive is set to false for the whole object,
            // stand included.
            this.balloonState = 3;
            this.tweener.Tween(this, new { balloonY = 700 }, 4f, 0f).Ease(Ease.SineIn).OnComplete(() =>
            {
                this.Alive = false;
            });
            // Alpha fades between 3 s and 3.5 s, before Alive is cleared at 4 s.
            this.tweener.Tween(this, new { Alpha = 0 }, 0.5f, 3f);
            this.tweener.Tween(this, new { balloonScaleOffset = 8 }, 4f, 0f).Ease(Ease.SineInOut);
            this.tweener.Tween(this, new { balloonShadowAlpha = -0.1f }, 4f, 0f).Ease(Ease.SineInOut);
            Game1.playSoundCue("blank154");
        }
    }
}
