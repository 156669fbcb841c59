/*
 * Implements a pipe switch that reacts to normal weapon hits and changes the water state. Frames 0
 * and 2 are rest poses: a hit steps Frame down by one with wrap (0 to 3, 2 to 1), and Update steps
 * the odd frame down again after 80 ms, so each hit moves the switch from one rest pose to the
 * other. In the boss room, a hit toggles the matching WaterPipe and lowers the water and the boss
 * once all pipes are off. Elsewhere, a hit on a water level flips Game1.WaterLevelUp, and on one
 * level it can advance the main quest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class SwitchPipe : LevelObject
    {
        /// <summary>
        /// The player's swipe number at the last counted hit, so one swipe counts once.
        /// </summary>
        private int swordHitNumber;
        /// <summary>
        /// Set once in the constructor from the level name.
        /// </summary>
        private bool bossRoom;
        /// <summary>
        /// Set after a counted boss-room hit; this class never clears it, so later hits are
        /// ignored.
        /// </summary>
        public bool bossBlock;

        public SwitchPipe(Vector3 position)
        {
            Name = "SwitchPipe";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(14, 0, 8);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            Breakable = true;
            FrameSize = new Point(22, 22);
            Center = new Vector2(11, 16);

            if (Game1.LevelName == "morkla-octopus.tmx")
                bossRoom = true;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
            Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }


        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (swordHitNumber != Game1.player.SwordSwipeNumberObj && damageType == WeaponTypes.Normal && !bossBlock)
            {
                swordHitNumber = Game1.player.SwordSwipeNumberObj;
                // Hits during the odd transitional frames are ignored, though the swipe number is
                // still recorded.
                if (Frame == 0 || Frame == 2)
                {
                    if (bossRoom)
                    {
                        // In the boss room a hit does nothing unless the water is currently up.
                        if (Game1.WaterLevelUp)
                        {
                            Frame--; //change switch frame
                            if (Frame < 0)
                                Frame = 3;
                            Timer = 0;
                            bossBlock = true;
                            //Find The Corresponding Water Pipe and turn the water off & trigger check if water has come down
                            bool waterdown = true;
                            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                            {
                                if (lo is WaterPipe)
                                {
                                    if (lo.IDNumber == IDNumber)
                                    {
                                        if (((WaterPipe)lo).ON)
                                            ((WaterPipe)lo).ON = false;
                                        else
                                            ((WaterPipe)lo).ON = true;
                                    }
                                    if(((WaterPipe)lo).ON)
                                    waterdown = false;
                                }
                            }
                            Game1.playSoundCue("blank154");
                            Game1.playSoundCue("pressurePlate_2");

                            // With all pipes off, the water drops, the camera shakes and each
                            // BossOctopus enemy gets LowerRise.
                            if (waterdown)
                            {
                                Game1.WaterLevelUp = false;
                                Game1.Camera.Shake(4, .97f);
                                //Lower the   Boss
                                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                                    if (Game1.CurrentLevel.Enemies[i] is BossOctopus)
                                        ((BossOctopus)(Game1.CurrentLevel.Enemies[i])).LowerRise();
                            }
                        }
                    }
                    else
                    {
                        Frame--; //change switch frame
                        if (Frame < 0)
                            Frame = 3;
                        Timer = 0;
                        // Outside the boss room the switch animates on every counted hit, but only
                        // water levels flip WaterLevelUp, with different sounds for each
                        // direction.
                        if (Game1.IsWaterLevel)
                        {
                            Game1.Camera.Shake(4, .97f);
                            if (Game1.WaterLevelUp)
                            {
                                Game1.WaterLevelUp = false;
                                Game1.playSoundCue("blank154");
                                Game1.playSoundCue("pressurePlate_2");
                            }
                            else
                            {
                                Game1.playSoundCue("pressurePlate");
                                Game1.playSoundCue("blank154");
                                Game1.WaterLevelUp = true;
                            }
                        }

                        // On this level, when the water is down and the objective is still earlier
                        // in the enum than jungles_morklaGetEyes, the objective advances to it,
                        // and an active CS_MorklaBossDoor cutscene focuses on the door.
                        if (Game1.LevelName == "morkla-9.tmx" && !Game1.WaterLevelUp && Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.jungles_morklaGetEyes)
                        {
                            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaGetEyes;
                            if (Game1.CutSceneController != null && Game1.CutSceneController is CS_MorklaBossDoor)
                                ((CS_MorklaBossDoor)Game1.CutSceneController).focusOnDoor();
                        }
                    }
                }
            }
        }


        public override void Update(GameTime gameTime)
        {
            //Testing For changing key value frames
            if (Frame == 1 || Frame == 3)
            {
                // Timer adds raw milliseconds here, not scaled by TimeDelta; once it passes 80,
                // frame 3 steps to 2 or frame 1 steps to 0, settling on a rest pose.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame--;
                    //Close
                    if (Frame < 0)
                    {
                        Frame = 3;
                    }
                }

            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 22x22 cells in a single row, with depth from Position.Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
    }
}
