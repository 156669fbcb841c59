using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Dirt mound for the Tree Lord's quest. While the quest runs (TreeLord_State 1) and the player
    /// carries a tree seed, standing at the mound and pressing the button plants one: the sapling
    /// grows through frames 1 to 9 and stays at 9, which Level restores from the saved record.
    /// Planting the last of the seeds moves the quest to state 10, where the Tree Lord rewards it.
    /// </summary>
    public class TreeLordBaby : LevelObject
    {
        public TreeLordBaby(Vector3 position)
        {
            Name = "TreeLordBaby";
            Position = position;
            Size = new Vector3(12, 8, 8);
            Collidable = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 26);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Frame == 0)
            {
                if (Game1.Globals.TreeLord_State == 1 && Game1.player.Count_TreeSeeds > 0 && !Game1.player.RemovePlayerControls
                    && Game1.player.CurrentAnimation != Player.Animations.GetItem
                    && GetRectangle().Intersects(Game1.player.GetRectangle()) && Game1.player.IsFacing(Position, 0.2f))
                {
                    Game1.player.ShowOpenButton = true;
                    if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1)
                    {
                        Frame = 1;
                        Timer = 0;
                        Game1.player.Count_TreeSeeds--;
                        if (Game1.player.Count_TreeSeeds == 0)
                        {
                            Game1.Globals.TreeLord_State = 10;
                        }
                        Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
                        Game1.playSoundCue("pickUp");
                        Game1.dustPop(Position, 4);
                    }
                }
            }
            else if (Frame < 9)
            {
                // The sapling shoots up in about a second.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 120)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 9)
                    {
                        bounce(4.4f, 0.15f, 1);
                        Game1.makeLightOrb(Position, 5, 0.45f, 0, 0);
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4.56f);
        }
    }
}
