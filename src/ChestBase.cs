using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// What the big and the small treasure chest share. Frame 0 is shut; opening plays the frames
    /// up to openFrame and then gives the chest's reward. A chest dropped from above falls to the
    /// ground before it can be opened and shows a shadow where it will land.
    /// </summary>
    public abstract class ChestBase : LevelObject
    {
        public bool opendoors;

        protected bool opening;

        private readonly int openFrame;

        protected ChestBase(string name, Vector3 position, int openFrame)
        {
            Name = name;
            Position = position;
            this.openFrame = openFrame;
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Opened from below: the player must stand under the chest facing up (Direction 1).
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
            if (xz == "z" && Frame == 0 && !opening && Position.Y <= 0 && entity.Position.Z > Position.Z && entity.Direction == 1
                && entity.CurrentAnimation != Player.Animations.GetItem && !entity.RemovePlayerControls)
            {
                entity.ShowOpenButton = true;
                if (Input.A_Button_Pressed() && entity.noDialogBuffer < 1)
                {
                    Open();
                }
            }
        }

        public virtual void Open()
        {
            opening = true;
            Frame = 1;
            Timer = 0;
            Game1.playSoundCue("chestOpen");
            bounce(4.4f, 0.1f, 1);
            Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
        }

        protected abstract void GiveReward();

        /// <summary>
        /// The thud when a dropped chest reaches the ground.
        /// </summary>
        protected virtual void Landed()
        {
            Game1.Camera.Shake(4, 0.95f);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Dropped chests fall (or hop up first when given an upward speed) and land with a thud.
            if (Position.Y > 0)
            {
                if (Velocity.Y > -16)
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y <= 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                    Game1.playSoundCue("chestFall");
                    Game1.makeLandDust(Position, 1);
                    Landed();
                }
            }

            if (opening && Frame > 0 && Frame < openFrame)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == openFrame)
                    {
                        GiveReward();
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
            // While it falls, a shadow on the ground shows where it will land.
            if (Position.Y > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Black * 0.3f, 0, new Vector2(Size.X / 2, Size.Z / 2), 4, SpriteEffects.None, 5 + Zdepth);
            }
        }
    }
}
