/*
 * Implements a hittable switch that toggles linked level objects sharing its IDNumber.
 * WeaponCollision decides whether a hit counts and, once the switch has finished its current
 * animation, flips Velocity.Y between off (0) and on (1). Update then steps Frame toward 0 or 6
 * and tracks whether the switch sits on a water tile. On a toggle, the switch either hands control
 * to a matching CameraOverrideObject through the camera controller or directly toggles matching
 * RaisingWall, DoorGate and SpinBridge objects. While underwater, collisions with the player and
 * enemies are skipped and the sprite is drawn at a shallow depth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SwitchBasic : LevelObject
    {
        /// <summary>
        /// The player's swipe number at the last counted hit; comparing it with the player's
        /// counter makes one swipe count at most once.
        /// </summary>
        private int swordHitNumber;
        /// <summary>
        /// Recomputed from the collision grid at the start of each Update, and read by the
        /// collision overrides and Draw.
        /// </summary>
        private bool underwater;
        /// <summary>
        /// Set when a boomerang hit counts, and blocks further hits until Update finds no Boomerang
        /// in Game1.Projectiles.
        /// </summary>
        private bool waitTillBommDead;

        public SwitchBasic(Vector3 position)
        {
           Name = "SwitchBasic";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(14, 0, 8);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            Breakable = true;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void onCollision(string xz, Player entity)
        {
            if (!underwater) //Ignore collisions if Switch is submerged
                base.onCollision(xz,entity);
        }
        public override void onCollision(string xz, Enemy enem)
        {
            if (!underwater) //Ignore collisions if Switch is submerged
                base.onCollision(xz, enem);
        }


        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (swordHitNumber != Game1.player.SwordSwipeNumberObj && !waitTillBommDead)
            {
                // Bomb damage is ignored when Row is 1; every other weapon, and bombs on other
                // rows, pass this check.
                if (damageType != WeaponTypes.Bomb || Row != 1) //Door Activation Trigger only for bombs
                {
                    swordHitNumber = Game1.player.SwordSwipeNumberObj;
                    if (damageType == WeaponTypes.Boomerang)
                        waitTillBommDead = true;

                    bool opened = false;
                    // A toggle only happens at rest: turning on needs Frame 0 and turning off
                    // needs Frame 6, so hits during the six-step animation change nothing, yet
                    // they still record the swipe number.
                    if (Frame == 0 && Velocity.Y == 0)
                    {
                        Velocity.Y = 1;
                        Game1.playSoundCue("unlock_3");
                        opened = true;
                    }
                    else if (Frame == 6 && Velocity.Y == 1)
                    {
                        Velocity.Y = 0;
                        Game1.playSoundCue("unlock_4");
                        opened = true;
                    }
                    if (opened)
                    {
                        bool closed = false;
                        // A CameraOverrideObject with the same IDNumber takes precedence: the
                        // camera is focused on its (X, Z) position with its Velocity.X and
                        // Velocity.Y as arguments, its ID and OpenBoth go to the camera
                        // controller, and the direct toggling below is skipped. Only the first
                        // match is used.
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                            {
                                //set cam override to that object for a few seconds
                                Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                                Game1.CamController.IDNumber = IDNumber;
                                Game1.CamController.OpenBoth = true;
                                closed = true;
                                break;
                            }
                        }
                        // Otherwise every linked object is toggled here: a RaisingWall through
                        // Size.Y and a DoorGate through Velocity.Y, each flipping between 0 and 1,
                        // and a SpinBridge through RotateBridge.
                        if (!closed)
                            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                            {
                                if (lo is RaisingWall && lo.IDNumber == IDNumber)
                                {
                                    if (lo.Size.Y == 0)
                                        lo.Size.Y = 1;
                                    else
                                        lo.Size.Y = 0;
                                }
                                else if (lo is DoorGate && lo.IDNumber == IDNumber)
                                {
                                    if (lo.Velocity.Y == 0)
                                        lo.Velocity.Y = 1;
                                    else
                                        lo.Velocity.Y = 0;
                                }
                                else if (lo is SpinBridge && lo.IDNumber == IDNumber)
                                {
                                    ((SpinBridge)lo).RotateBridge();
                                }
                            }
                    }
                }
            }
        }


        public override void Update(GameTime gameTime)
        {
            underwater = false;
            // The tile lookup divides by the 64-unit tile size; for example, Position (200, _,
            // 130) reads Grid_Collision[2, 3]. Tiles outside the level count as dry, and only a
            // value of 21 sets underwater.
            int tx = (int)Position.X / 64;
            int ty = (int)Position.Z / 64;
            if (tx > -1 && ty > -1 && tx < Game1.CurrentLevel.Width && ty < Game1.CurrentLevel.Height && Game1.CurrentLevel.Grid_Collision[ty, tx] == 21)
            {
                underwater = true;
            }
            // Any Boomerang in flight keeps the block in place, not only the one that hit.
            if (waitTillBommDead)
            {
                bool noBoomerang = true;
                foreach (Projectile proj in Game1.Projectiles)
                {
                    if (proj is Boomerang)
                    {
                        noBoomerang = false;
                    }
                }
                if (noBoomerang)
                    waitTillBommDead = false;
            }


            // When off, Frame winds down to 0 one step each time Timer passes 60 scaled
            // milliseconds; when on, it climbs to 6 at the same rate, so a full swing takes six
            // steps, at least 366 ms.
            if (Velocity.Y == 0) //off
            {
                if (Frame > 0)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame--;
                    }
                }
            }
            else if(Frame < 6)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                }
            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Sprite cells are 24x18, at column Frame and row Row, drawn around origin (12, 14).
            float depth = Position.Z - 1 + Zdepth;
            if (underwater) //move switch underneath water
                depth = 3 + Zdepth/100; 

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 24, TextureOffset.Y + Row * 18, 24, 18),
                Color.White, 0, new Vector2(12, 14), Scale, SpriteEffects.None, depth);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float y = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                y = y / 64 * 64;
            // The preview draws column 0 of the first row at a fixed scale of 4 and a fixed depth
            // of 4.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 24, 18),
         Color.White, 0, new Vector2(12, 14), 4, SpriteEffects.None, 4);
        }
    }
}
