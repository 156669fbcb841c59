using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Small treasure chest. Frame 0 is shut and Frame 3 is open (Level sets 3 for an emptied
    /// one). Puzzles and buried treasure drop it from above or grow it in with scaleThis; it
    /// falls to the ground before it can be opened. IDNumber picks the reward (see GiveReward);
    /// with opendoors set, opening it also opens the gates of its IDNumber.
    /// </summary>
    public class Chest_Small : LevelObject
    {
        public bool opendoors;

        private bool opening;

        public Chest_Small(Vector3 position)
        {
            Name = "Chest_Small";
            Position = position;
            Size = new Vector3(10, 12, 6);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 12);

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
        /// Opened from below, facing up, like the big chest.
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

        public void Open()
        {
            opening = true;
            Frame = 1;
            Timer = 0;
            Game1.playSoundCue("chestOpen");
            bounce(4.4f, 0.1f, 1);
            Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
        }

        /// <summary>
        /// ID 1 is the key the dungeon puzzles drop (mansion, castle, morkla-8), ID 0 a handful of
        /// coins, and the quest chests (3 singing stones, 20 to 22 buried treasure) a heart quarter.
        /// </summary>
        public void GiveReward()
        {
            if (IDNumber == 0)
            {
                Game1.playSoundCue("pickUp");
                int amount = Game1.RandomNumber.Next(18, 21);
                for (int i = 0; i < amount; i++)
                {
                    Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position + new Vector3(0, 0, 8),
                        new Vector3(Game1.RandomFloat(-1000, 1000, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(200, 800, 100)), false));
                }
            }
            else if (IDNumber == 1)
            {
                Game1.player.GiveItem(EquipableItem.ItemList.Gold_Key, true);
            }
            else
            {
                Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1, true);
            }

            if (opendoors)
            {
                OpenWallsAndGates();
            }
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
                    Game1.Camera.Shake(4, 0.95f);
                    Game1.makeLandDust(Position, 1);
                }
            }

            if (opening && Frame > 0 && Frame < 3)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 3)
                    {
                        GiveReward();
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
            if (Position.Y > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Black * 0.3f, 0, new Vector2(Size.X / 2, Size.Z / 2), 4, SpriteEffects.None, 5 + Zdepth);
            }
        }
    }
}
