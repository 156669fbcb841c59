using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CutScene
    {
        /// <summary>
        /// While true, Update overrides the camera with CameraPosition every frame; the control
        /// hand-back helpers clear it.
        /// </summary>
        public bool focusCam;
        public Puppet targetPuppet;
        /// <summary>
        /// Editing-mode state: pointer indexes puppetList, and modifier is the nudge step in
        /// pixels.
        /// </summary>
        private int modifier;
        private int pointer;
        public string CutSceneName = "";
        public Tweener tweener = new Tweener();
        public bool Running = true;
        public List<Puppet> puppets = new List<Puppet>();
        public Vector2 CameraPosition = Vector2.Zero;
        /// <summary>
        /// These read Game1.CurrentLevel when the scene is constructed, so a level must be loaded
        /// first. For example, a 20 by 12 level gives a centre of 640, 384.
        /// </summary>
        public int mapHeight = Game1.CurrentLevel.Height * 64;
        public Vector2 mapCenter = new Vector2(Game1.CurrentLevel.Width * 64 / 2, Game1.CurrentLevel.Height * 64 / 2);
        public List<Puppet> puppetList = new List<Puppet>();

        public CutScene()
        {
        }

        /// <summary>
        /// Subclasses should fill puppetList before calling this to get a default editing target.
        /// </summary>
        public virtual void Init()
        {
            Game1.player.EnteringDoor = false;
            if (puppetList.Count > 0)
            {
                targetPuppet = puppetList[0];
            }
        }

        /// <summary>
        /// Sets the camera overrider to a fixed position at zoom 1; Update calls it with poc 1
        /// while focusCam is set.
        /// </summary>
        public virtual void overrideCamera(Vector2 position, float poc = 0.06f)
        {
            Game1.camOverrider.doit = true;
            Game1.camOverrider.position = position;
            Game1.camOverrider.poc = poc;
            Game1.camOverrider.zoom = 1f;
        }

        /// <summary>
        /// Adds one shockwave and two light orbs at the same point, both scaled to scaleSize, with
        /// 1.5 and 0.5 as the second argument.
        /// </summary>
        public void createShockWave(Vector3 targetPos, float delay = 0f, int scaleSize = 10, int repeatTimes = 0)
        {
            Game1.Particles.Add(new Shockwave(targetPos, delay, scaleSize, repeatTimes));
            LightOrb particle = new LightOrb(targetPos);
            particle.scaleThis(scaleSize, 1.5f, true, 0, 0);
            Game1.Particles.Add(particle);

            LightOrb particle2 = new LightOrb(targetPos);
            particle2.scaleThis(scaleSize, 0.5f, true, 0, 0);
            Game1.Particles.Add(particle2);
        }

        public virtual void Update(GameTime gameTime)
        {
            // Uses unscaled seconds, unlike the boss, so scene timing ignores Game1.TimeDelta.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (focusCam)
            {
                overrideCamera(CameraPosition, 1f);
            }
            for (int j = 0; j < puppets.Count; j++)
            {
                puppets[j].Update(gameTime);

                // Stepping j back after a removal makes the puppet that shifts into this index get
                // updated this frame too.
                if (!puppets[j].Alive)
                {
                    puppets.RemoveAt(j);
                    j = j - 1;
                }
            }


            // Editor only: [ and ] step through puppetList, clamped at both ends, and print the
            // chosen puppet's name.
            if (Game1.EDITING_MODE && puppetList.Count > 0)
            {
                if (Input.KeyPressed(Keys.OemOpenBrackets))
                {
                    if (pointer > 0)
                    {
                        this.pointer--;
                    }
                    this.targetPuppet = this.puppetList[this.pointer];
                    Console.WriteLine(this.targetPuppet.debugName);
                }
                if (Input.KeyPressed(Keys.OemCloseBrackets))
                {
                    if (pointer < puppetList.Count - 1)
                    {
                        pointer++;
                    }
                    this.targetPuppet = this.puppetList[this.pointer];
                    Console.WriteLine(this.targetPuppet.debugName);
                }
                // Shift raises the step from 4 to 32 pixels. Arrow keys move X and Z, Y and U
                // change Zdepth, and NumPad 9 and 8 change myY.
                if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                {
                    this.modifier = 32;
                }
                else
                {
                    this.modifier = 4;
                }
                if (this.targetPuppet != null)
                {
                    if (Input.KeyPressed(Keys.Down))
                    {
                        this.targetPuppet.myZ += modifier;
                    }
                    if (Input.KeyPressed(Keys.Left))
                    {
                        this.targetPuppet.myX -= modifier;
                    }
                    if (Input.KeyPressed(Keys.Up))
                    {
                        this.targetPuppet.myZ -= modifier;
                    }
                    if (Input.KeyPressed(Keys.Right))
                    {
                        this.targetPuppet.myX += modifier;
                    }
                    if (Input.KeyPressed(Keys.Y))
                    {
                        this.targetPuppet.Zdepth += modifier;
                    }
                    if (Input.KeyPressed(Keys.U))
                    {
                        this.targetPuppet.Zdepth -= modifier;
                    }
                    if (Input.KeyPressed(Keys.NumPad9))
                    {
                        this.targetPuppet.myY += modifier;
                    }
                    if (Input.KeyPressed(Keys.NumPad8))
                    {
                        this.targetPuppet.myY -= modifier;
                    }
                }
            }
        }
        
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < puppets.Count; i++)
            {
                puppets[i].Draw(spriteBatch);
            }
        }
        
        public virtual void OverlayDraw(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Runs in order: the camera glides to the player, then after delayForPlayer seconds
        /// control returns and the camera follow is released. onComplete runs last.
        /// </summary>
        public void returnCamToLily(float timeToFocus, float delayForPlayer, Action onComplete = null)
        {
            this.focusCameraOnTarget(new Vector2(Game1.player.Position.X, Game1.player.Position.Z), timeToFocus, delegate
            {
                tweener.Timer(delayForPlayer, 0f).OnComplete(delegate
                {
                    Game1.player.RemovePlayerControls = false;
                    Game1.player.HasMoved = false;
                    Game1.player.CamOffset = Vector2.Zero;
                    this.focusCam = false;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            });
        }

        /// <summary>
        /// Starts the glide from the camera's current centre, so the view does not jump. The tween
        /// finds CameraPosition by name, so renaming the field breaks it.
        /// </summary>
        public void focusCameraOnTarget(Vector2 targetPos, float Time = 1f, Action onComplete = null)
        {
            Console.WriteLine("T: " + targetPos.ToString());
            this.focusCam = true;
            this.CameraPosition = Game1.Camera.Center;
            GlideUtils.GlideVector2.TweenVector2(this.tweener, this, "CameraPosition", targetPos, Time, 0f).Ease(Ease.SineInOut).OnComplete(onComplete);
        }

        /// <summary>
        /// Without focusCameraFirst the hand-back happens now; with it, the same steps run when the
        /// camera glide to the puppet ends. Either way the puppet is hidden and the player takes
        /// its position, its facing and the given direction.
        /// </summary>
        public void giveControlToPlayer(Puppet lilyPuppet, bool focusCam1, int IdleDirection, bool focusCameraFirst = false, float focusTime = 1f, bool updateMap = false)
        {
            Game1.player.ClearPlayer();
            if (!focusCameraFirst)
            {
                Game1.Gui.HideHud = false;
                Game1.Gui.HudOpacity = 0f;
                Game1.player.StopDrawing = false;
                Game1.player.StopUpdating = false;
                this.focusCam = false;
                lilyPuppet.play("hide", "none", "none");

                lilyPuppet.showShadow = 0;
                Game1.player.Position.X = lilyPuppet.myX;
                Game1.player.Position.Y = lilyPuppet.myY;
                Game1.player.Position.Z = lilyPuppet.myZ;
                Game1.player.Se = lilyPuppet.Se;
                Game1.player.Direction = IdleDirection;
                Game1.player.Velocity = Vector3.Zero;
                Game1.player.CamOffset = new Vector2(0f, 0f);
                Game1.player.HasMoved = false;
                Game1.player.RemovePlayerControls = false;
                if (updateMap)
                {
                    Game1.Gui.ShowMapUpdated();
                    return;
                }
            }
            else
            {
                focusCameraOnTarget(new Vector2(lilyPuppet.myX, lilyPuppet.myZ), focusTime, delegate
                {
                    Game1.Gui.HideHud = false;
                    Game1.Gui.HudOpacity = 0f;
                    Game1.player.StopDrawing = false;
                    Game1.player.StopUpdating = false;
                    lilyPuppet.showShadow = 0;
                    this.focusCam = false;
                    lilyPuppet.play("hide", "none", "none");
                    Game1.player.RemovePlayerControls = false;
                    Game1.player.Position.X = lilyPuppet.myX;
                    Game1.player.Position.Y = lilyPuppet.myY;
                    Game1.player.Position.Z = lilyPuppet.myZ;
                    Game1.player.Direction = IdleDirection;
                    Game1.player.CamOffset = new Vector2(0f, 0f);
                    Game1.player.HasMoved = false;
                    Game1.player.Se = lilyPuppet.Se;
                    if (updateMap)
                    {
                        Game1.Gui.ShowMapUpdated();
                    }
                });
            }
        }

        /// <summary>
        /// Sets the override and updates the camera at once, so the view is in place this frame
        /// without easing.
        /// </summary>
        public void snapCamera(Vector2 targetPosition)
        {
            Game1.Camera.OverridePosition(targetPosition, 1f);
            Game1.Camera.Update(targetPosition);
        }

        /// <summary>
        /// Inverse of giveControlToPlayer: hides the HUD and the player, freezes the player, and
        /// puts the puppet where the player stood, with the same facing and a shadow.
        /// </summary>
        public void removeControlFromPlayer(Puppet lilyPuppet, string Animation = "idleDown")
        {
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0f;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            Game1.player.ClearPlayer();
            Game1.player.RemovePlayerControls = true;
            lilyPuppet.myX = Game1.player.Position.X;
            lilyPuppet.myY = Game1.player.Position.Y;
            lilyPuppet.myZ = Game1.player.Position.Z;
            lilyPuppet.play(Animation, "none", "none");
            lilyPuppet.showShadow = 1;
            lilyPuppet.Se = Game1.player.Se;
        }

        /// <summary>
        /// With lines left, moves to the next line, shifts topLine by 3 and resets printLineLength
        /// so the line prints from the start. On the last line it closes the box and eases topLine
        /// back to 0 over 0.3 s; for example, with 3 lines, currentLine 2 closes.
        /// </summary>
        public void advanceText()
        {
            if (Game1.Narrator.currentLine < Game1.Narrator.CurrentLines.Count - 1)
            {
                Game1.Narrator.printLineLength = 0;
                Game1.Narrator.currentLine++;
                Game1.Narrator.topLine = Game1.Narrator.topLine + 3;
                Game1.Narrator.printLineLength = 0;
                return;
            }
            Game1.Narrator.CloseBox = true;
            tweener.Tween(Game1.Narrator, new { topLine = 0 }, 0.3f, 0f).Ease(Ease.BackIn);
        }

        /// <summary>
        /// The rectangle transition grows from the given point, so its distance must reach the
        /// farthest screen edge. That is half the screen plus the point's offset from the camera
        /// centre, taking the larger of the X and Y results. For example, width 1280, camera X 600
        /// and point X 500 give 740.
        /// </summary>
        public void simulateDoorEnter(int coordX, int coordY, string newMapName)
        {
            Game1.TransitionType = Game1.Transitions.Rectangle;
            Game1.TransRectPosition = new Point(coordX, coordY);
            if (Game1.TransRectPosition.X < Game1.Camera.Center.X)
            {
                Game1.TransRectDistance = Game1.ScreenWidth / 2 + (int)Game1.Camera.Center.X - Game1.TransRectPosition.X;
            }
            else
            {
                Game1.TransRectDistance = Game1.ScreenWidth / 2 + Game1.TransRectPosition.X - (int)Game1.Camera.Center.X;
            }
            int distanceY = 0;
            if (Game1.TransRectPosition.Y < Game1.Camera.Center.Y)
            {
                distanceY = Game1.ScreenHeight / 2 + (int)Game1.Camera.Center.Y - Game1.TransRectPosition.Y;
            }
            else
            {
                distanceY = Game1.ScreenHeight / 2 + Game1.TransRectPosition.Y - (int)Game1.Camera.Center.Y;
            }
            if (distanceY > Game1.TransRectDistance)
            {
                Game1.TransRectDistance = distanceY;
            }
            // Starts the fade toward the new map.
            Game1.FadeOut = true;
            Game1.FadeAlpha = 1;
            Game1.FadeNewLevelName = newMapName;
        }

        /// <summary>
        /// Plays the footstep cue from the timer's OnBegin callback; the timer starts after delay
        /// and is set to repeat repeatTimes.
        /// </summary>
        public void startWalking(int repeatTimes, float delay)
        {
            tweener.Timer(delay, 0f).Repeat(repeatTimes).OnBegin(delegate
            {
                Game1.playSoundCue("footstep");
            });
        }
    }
}
