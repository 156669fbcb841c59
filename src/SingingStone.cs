/*
 * A stone that plays a note and a short bump animation when struck, acting as one key of the
 * SingingStoneController puzzle. A sword hit reports the stone's IDNumber to each controller in
 * the level and then calls PlayAnimation, which the controller also calls when it replays
 * patterns. PlayAnimation sets Frame to 1, and Update advances it until it wraps back to 0.
 * PlayAnimation also restarts tweens on Position and nodeFlash through the tweener, which Update
 * advances every frame. Stones in rows up to 3 bob while idle, and Draw lifts the sprite by
 * Position.Y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;

namespace BlossomTales2
{
    public class SingingStone : LevelObject
    {
        /// <summary>
        /// Holds the SwordSwipeNumberObj of the last swipe that landed, so one swing sounds the
        /// stone only once.
        /// </summary>
        int swordSwipe = -1;
        public SingingStone(Vector3 position)
        {
            this.Name = "SingingStone";
            this.Position = position;
            this.Size = new Vector3(16, 0, 16);
            this.Breakable = true;
            // The stone is Breakable so that weapons reach WeaponCollision, and it is given a
            // large Health value.
            this.Health = 100000;
            this.Collidable = true;
            this.Enemy_Collidable = true;

            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }
        }

        public override void Init()
        {
            if (Row <= 3)
            {
                // Y is tweened to 10 over 2 seconds and reflected forever, so the stone bobs
                // between its start height and 10.
                GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 10, Position.Z), 2, 0).Repeat(-1).Reflect();
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
        }

        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            // Hits are ignored while the previous animation is still playing, that is, while Frame
            // is above 0.
            if (this.swordSwipe != Game1.player.SwordSwipeNumberObj && Frame == 0)
            {
                this.swordSwipe = Game1.player.SwordSwipeNumberObj;
                // Every SingingStoneController in the level receives the stone's IDNumber before
                // the stone animates.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is SingingStoneController)
                    {
                        ((SingingStoneController)Game1.CurrentLevel.LevelObjects[i]).HitStone(this.IDNumber);

                    }
                }
                PlayAnimation();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener takes seconds, while the frame timer below uses milliseconds.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (this.Frame > 0)
            {
                // Frames 1 to 5 each last just over 70 ms, and the step past 5 wraps to 0. One
                // strike therefore animates for about 355 ms before the stone accepts hits again.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame += 1;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The light pass draws the current frame at quarter opacity and depth 1.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle((this.TextureOffset.X + (Frame * 32)), (this.TextureOffset.Y + (this.Row * 32)), 32, 32), (Color.White) * .25f, 0f, new Vector2(16f, 24f), this.Scale, SpriteEffects.None, 1f);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
           // Cells are 32x32, with the column taken from Frame and the row from Row. Depth follows
           // Z plus 8 and Zdepth.
           spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle((this.TextureOffset.X + (Frame * 32)), (this.TextureOffset.Y + (this.Row * 32)), 32, 32), Color.White, 0f, new Vector2(16f, 24f), this.Scale, SpriteEffects.None, this.Position.Z + 8 + Zdepth);
            
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float zz = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftAlt) || Input.IsKeyDown(Keys.RightAlt))
                zz = zz / 64f * 64f;
            zz = zz / 4f * 4f;

            spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16f, 24f), this.Scale, SpriteEffects.None, zz);
        }

        internal void PlayAnimation()
        {
            Frame = 1;
            // On the overworld level the note plays without a position; elsewhere it is positioned
            // at the stone. Only IDs 0 to 3 have a sound.
            if (Game1.CurrentLevel.Name != "overworld-23x18.tmx")
            {
                if (this.IDNumber == 0)
                {
                    Game1.playSoundCue("blank162", Position);
                }
                else if (this.IDNumber == 1)
                {
                    Game1.playSoundCue("blank163", Position);
                }
                else if (this.IDNumber == 2)
                {
                    Game1.playSoundCue("blank164", Position);
                }
                else if (this.IDNumber == 3)
                {
                    Game1.playSoundCue("blank165", Position);
                }
            }
            else
            {
                if (this.IDNumber == 0)
                {
                    Game1.playSoundCue("blank031");
                }
                else if (this.IDNumber == 1)
                {
                    Game1.playSoundCue("blank033");
                }
                else if (this.IDNumber == 2)
                {
                    Game1.playSoundCue("blank034");
                }
                else if (this.IDNumber == 3)
                {
                    Game1.playSoundCue("blank035");
                }
            }

            if (Row <= 3)
            {
                // Cancelling first stops the idle bob from still writing Position while the bump
                // runs.
                tweener.TargetCancel(this);
                // nodeFlash rises to 4.4 and returns, taking 0.3 s each way.
                tweener.Tween(this, new { nodeFlash = 4.4f }, .3f, 0).Repeat(1).Reflect();
                // The bump goes to Y 15 and back, and then the completion callback restarts the
                // endless bob toward Y 10.
                GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 15, Position.Z), .3f, 0).Repeat(1).Reflect().OnComplete(() =>
                {
                    GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 10, Position.Z), 2, 0).Repeat(-1).Reflect();
                });
            }
            else
            {
                // Stones in higher rows do not bob, so only the flash is restarted.
                tweener.TargetCancel(this);
                tweener.Tween(this, new { nodeFlash = 4.4f }, .3f, 0).Repeat(1).Reflect();
            }
        }
    }
}
