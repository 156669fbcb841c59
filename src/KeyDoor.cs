/*
 * A gold-key lock opens when touched while closed (Frame 0) by a player holding at least one gold
 * key. Opening spends the key, plays an unlock sound, records the door in Perma_Objects and starts
 * a fade by setting Alpha just below 1. Update then lowers Alpha each frame. The first time Alpha
 * goes negative, it stops every DoorGate whose Velocity.Y is exactly 1 with a camera shake, and in
 * temple-19.tmx it tells a CS_CanyonBossDoor cutscene to open. The door marks itself dead once
 * Alpha drops below -1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class KeyDoor : LevelObject
    {
        /// <summary>
        /// Ensures the gate release and cutscene call happen only once during the fade.
        /// </summary>
        bool openedDoor;

        public KeyDoor(Vector3 position)
        {
            Name = "KeyDoor";

            Position = position;

            Size = new Vector3(16, 0, 16);

            Collidable = true;

            PlayerSlideOff = false;
            
            if (Game1.USE_TAOS == true)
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
            // Frame 1 marks the door as unlocked, so a later touch spends no second key.
            if (Frame == 0)
            {
             if(Game1.player.Keys_Gold > 0)
             {
                 Frame = 1;
                 // Update only fades while Alpha < 1, so .99 starts it. At .05 per update, Alpha
                 // is -.01 after 20 updates and -1.01 after 40.
                 Alpha = .99f;
                Game1.player.Keys_Gold--;
                Game1.playSoundCue("unlock_3");
                Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position,0));
            }
            }

            // The base collision runs on every touch, whether or not the door was just unlocked.
            base.onCollision(xz, entity);

        }
        public override void Update(GameTime gameTime)
        {



            if (Alpha < 1f)
            {
                Alpha -= .05f;
            }
            if (Alpha < 0)
            {

                if (openedDoor == false){
                    

                    openedDoor = true;

                    
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        
                        if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            // Only gates with Velocity.Y exactly 1 are stopped, and each stopped
                            // gate triggers its own shake.
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y == 1f)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0f;
                                Game1.Camera.Shake(8f, .96f);
                            }
                        }
                     
                    }

                    // This hook fires only on that level and only when the active cutscene is a
                    // CS_CanyonBossDoor.
                    if (Game1.LevelName == "temple-19.tmx" && Game1.CutSceneController != null)
                    {

                        if (Game1.CutSceneController is CS_CanyonBossDoor)
                        {
                            ((CS_CanyonBossDoor)Game1.CutSceneController).openDoor();

                        }
                    }
       

                }
            }
            // The door stays alive for about 20 updates after becoming invisible before it is
            // removed.
            if (Alpha < -1)
            {
                Alive = false;
            
            }
               



        
        }
        public override void Draw(SpriteBatch spriteBatch) 
        {
            // With Size.Y 0 from the constructor, the rotation is -π, which draws the 32 by 16
            // sprite upside down. Alpha scales the colour for the fade.
            if (Alpha > 0)
            {
                spriteBatch.Draw(Sprite,
                            new Vector2((int)Position.X, (int)Position.Z),
                            new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 16),
                            Color.White * Alpha, Size.Y * MathHelper.PiOver2 - MathHelper.Pi, new Vector2(16, 9), 4f, SpriteEffects.None, 10 + Zdepth);

            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                depth = (depth / 64) * 64;
            }
            depth = (depth / 4) * 4;

            spriteBatch.Draw(Sprite,
                        new Vector2((int)position.X, (int)position.Y),
                        new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 16),
                        Color.White, 0f, new Vector2(16, 10), 4f, SpriteEffects.None, 10.56f);


        }


    }
}
