/*
 * A strength-test machine: a hit launches a puck from height 24 toward 124. Reaching the top rings
 * the bell and counts a win, which runs dialog once the puck falls back. WeaponCollision sets the
 * launch speed and locks out further launches. Update applies gravity, clamps the puck, times the
 * pressed button and shakes the bell. Draw stacks the bell, tower, puck and button.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class StrongestSwing : LevelObject
    {
        float thingY;
        float thingVel;

        int buttonFrame;
        int buttonTimer;
        Point bellOffset = Point.Zero;
        int bellOffsetTimer;
        int bellOffsetLifeTimer;
        /// <summary>
        /// True from launch until the puck returns to 24; blocks new launches.
        /// </summary>
        bool reset;
        bool won;

        /// <summary>
        /// Counts bell rings so far; it is checked against 8 and 11 for an extra dialog line.
        /// </summary>
        int amountWon = 0;
        public StrongestSwing(Vector3 position)
        {
            Name = "StrongestSwing";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(14, 0, 14);
            Collidable = true;
            PlayerSlideOff = false;
            Breakable = true;
            SaveToMap = false;

            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (!reset)
            {
                // A launch only counts when the player's Z plus 16 exceeds the machine's Z.
                if (Game1.player.Position.Z + 16 > Position.Z)
                {
                    buttonFrame = 1;
                    buttonTimer = 200;
                    reset = true;
                    // Launch speeds are 6 for a plain hit, 9 for a roundhouse and 13 with the
                    // second player flag set. Gravity of 0.5 is taken before each move, so 6 peaks
                    // at 57 and 9 at 100.5. Only 13 reaches 124: after ten updates it has risen
                    // 102.5 with speed 8.
                    thingVel = 6;
                    Game1.playSoundCue("blank023");
                    if (Game1.player.IsRoundHouse)
                    {
                        if (Game1.player.fuckingNotComboRoundhouse)
                        {
                            thingVel = 13;
                            buttonTimer = 600;
                        }
                        else
                        {
                            thingVel = 9;
                        }
                    }
                }
            }
            base.WeaponCollision(damage, damageType);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Gravity is 0.5 per update, with the fall speed capped at -12.
            if (thingVel > -12)
            {
                thingVel -= .5f;
            }

            thingY += thingVel;

            if (thingY < 24)
            {
                thingY = 24;
                thingVel = 0;
                reset = false;

                if (won)
                {
                    won = false;
                    if(Game1.Globals.Festival_StrengthTest != 9)
                        DialogLibrary.RunLine(31);
                    if (amountWon == 8 || amountWon == 11)
                    {
                        DialogLibrary.RunLine(32);
                    }
                }
            }

            if (buttonTimer>0)
            { buttonTimer -= gameTime.ElapsedGameTime.Milliseconds; }
            else
            {
                buttonFrame = 0;
            }

            if (thingY > 124)
            {
                
                thingY = 124;
                won = true;
                // Only an arrival faster than 6 rings the bell, and the speed is then cut to 6.
                // The clamped updates that follow are slower, so they just keep won set, and each
                // launch rings at most once.
                if (thingVel > 6)
                {
                    thingVel = 6;
                    bellOffsetLifeTimer = 1000;
                    Game1.SControl.playSounds(new List<string>() { "blank023", "blank023", "blank023", "blank023" }, new List<int>() { 0, 100, 100, 100}, false);
                    amountWon++;
                }
            }

            // For 1000 ms after a ring, the bell jumps between -2 and 2 px whenever more than 16
            // ms have accumulated, then recenters.
            if (bellOffsetLifeTimer > 0)
            {
                bellOffsetLifeTimer -= gameTime.ElapsedGameTime.Milliseconds;

                bellOffsetTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (bellOffsetTimer > 16)
                {
                    bellOffsetTimer = 0;
                    if (bellOffset.X == -2)
                    { bellOffset.X = 2; }
                    else
                    { bellOffset.X = -2; }
                }
            }
            else
            {
                bellOffset = Point.Zero;
            }


        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The bell sits 164 px above the base. The tower, the puck (raised by thingY) and the
            // button use a fixed scale of 4. The button's source column shifts 8 px when pressed.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X+bellOffset.X, (int)Position.Z-64-100+bellOffset.Y), new Rectangle(TextureOffset.X + 1, TextureOffset.Y + 1, 16, 17), Color.White, 0, new Vector2(8,8), Scale, SpriteEffects.None, Position.Z-24+2+Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X+1, TextureOffset.Y + 20, 16, 58), Color.White, 0, new Vector2(8, 51), 4f, SpriteEffects.None, Position.Z-24+Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z-(int)thingY), new Rectangle(TextureOffset.X + 1, TextureOffset.Y + 80, 6, 5), Color.White, 0, new Vector2(3,3), 4f, SpriteEffects.None, Position.Z - 24 +1+ Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 1 + buttonFrame*8, TextureOffset.Y + 87, 8, 6), Color.White, 0, new Vector2(4,3), 4f, SpriteEffects.None, Position.Z - 24 + 1 + Zdepth);
        }
    }
}
