using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Power switch outside the Scientist's door. CS_BossScientistDoor places one on each side of
    /// the room; a sword hit throws it and runs that side's scene (side1 for the left switch, side2
    /// for the right), which sets the side's Globals flag. A side already on shows as thrown and
    /// ignores hits.
    /// </summary>
    public class SwitchPower : LevelObject
    {
        private int swordSwipe = -1;

        public SwitchPower(Vector3 position)
        {
            Name = "SwitchPower";
            Position = position;
            Size = new Vector3(12, 16, 8);
            Collidable = true;
            Enemy_Collidable = true;
            Breakable = true;
            PlayerSlideOff = false;
            FrameSize = new Point(16, 32);
            Center = new Vector2(8, 26);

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
        /// The left switch sits left of the room's middle.
        /// </summary>
        private bool IsLeft()
        {
            return Position.X < Game1.CurrentLevel.Width * 32;
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (swordSwipe == Game1.player.SwordSwipeNumberObj)
                return;
            swordSwipe = Game1.player.SwordSwipeNumberObj;
            bool on = IsLeft() ? Game1.Globals.bossScientistDoorLeft : Game1.Globals.bossScientistDoorRight;
            bounce(4.6f, 0.1f, 1);
            Game1.playSoundCue("pressurePlate");
            if (on || !(Game1.CutSceneController is CS_BossScientistDoor))
                return;
            Frame = 1;
            if (IsLeft())
                ((CS_BossScientistDoor)Game1.CutSceneController).side1();
            else
                ((CS_BossScientistDoor)Game1.CutSceneController).side2();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if ((IsLeft() && Game1.Globals.bossScientistDoorLeft) || (!IsLeft() && Game1.Globals.bossScientistDoorRight))
            {
                Frame = 1;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
    }
}
