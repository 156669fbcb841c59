/*
 * Runs a stationary turret that wakes when the player comes near and fires an orb at them. Frame
 * doubles as its state. At 0 it is idle, and each update checks the player against a rectangle
 * around it. Any other value plays the attack one step per 80 ms, with sounds, light particles, a
 * Skull_Orb shot at step 12 and a return to idle after step 16. Everything pauses while the player
 * holds up an item or a dialogue queue has lines.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class WasteSkull : LevelObject
    {
        public float rotation = 0;
        private int randomTime;
        /// <summary>
        /// Half-width and half-height of the wake-up area, giving a 600 by 500 box centered on the
        /// skull.
        /// </summary>
        Point AttackRadius = new Point(300, 250);
        private int AttackTimer;


        public WasteSkull(Vector3 position)
        {
            Name = "WasteSkull";
            Position = position;
            Size = new Vector3(14, 16, 6);
            Health = 3;
            Frame = 0;
            randomTime = Game1.RandomNumber.Next(2000,4000);
            AttackTimer = Game1.RandomNumber.Next(1000);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                if (Frame > 0)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    // Each step needs more than 80 ms, so the 16 steps of an attack take more than
                    // 1.28 s.
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 2)
                        {
                            Game1.playSoundCue("blank106", Position);
                        }
                        if (Frame == 5) {
                            Game1.playSoundCue("blank106", Position);
                        }
                        // Light orbs spawn 32 up and 32 further along Z, the same origin the later
                        // shot uses.
                        if (Frame == 8 || Frame==10)
                        {
                            LightOrb etc = new LightOrb(new Vector3(Position.X, 0, Position.Z+32) + new Vector3(0, 32, 0));
                            etc.scaleThis(Game1.RandomNumber.Next(4,8),0.5f,true,0,0f);
                            Game1.Particles.Add(etc);
                        }
                        if (Frame == 12)
                        {

                            Vector3 skullPosition = new Vector3(Position.X, 0, Position.Z + 32);
                            // This local shadows the field, so the drawn rotation stays unchanged.
                            // The offset runs from player to skull, and the factor -7 turns the
                            // resulting vector around at length 7.
                            float rotation = VectorToAngle(new Vector2(skullPosition.X - Game1.player.Position.X, skullPosition.Z - Game1.player.Position.Z));
                            Vector2 result = AngleToVector(rotation) * -7;
                            Vector3 velocity = new Vector3(result.X, 0, result.Y);
                            Game1.playSoundCue("blank116", Position);
                            LightOrb etc = new LightOrb(skullPosition + new Vector3(0, 32, 0));
                            etc.scaleThis(Game1.RandomNumber.Next(4, 8), 0.5f, true, 0, 0f);
                            Game1.Particles.Add(etc);
                            Game1.Projectiles.Add(new Skull_Orb(skullPosition + new Vector3(0, 32, 0), velocity));
                        }
                        // After step 16 the skull goes back to idle and must see the player in
                        // range again before it fires again.
                        if (Frame > 16)
                        {
                            Frame = 0;
                            Game1.playSoundCue("blank106", Position);
                        }
                    }
                }
                else 
                {
                    Rectangle atkRangeRect = new Rectangle((int)Position.X - AttackRadius.X, (int)Position.Z - AttackRadius.Y, AttackRadius.X * 2, AttackRadius.Y * 2);
                    if (atkRangeRect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    {
                        Frame = 1;
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame selects an 18 by 30 cell, with cells 18 pixels apart. Height lifts the sprite
            // up the screen, and rotation counts quarter turns.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y), new Rectangle(TextureOffset.X + (Frame * 18), TextureOffset.Y, 18, 30), Color.White, rotation * MathHelper.PiOver2, new Vector2(9, 20), Scale, Se, Position.Z + 32);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (((float)(int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y);
            if ((Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)))
            {
                depth = (depth / 0x40) * 0x40;
            }
            depth = (depth / 4) * 4;
            // Uses the same frame cell as Draw, but at the given position and at the
            // cursor-derived depth.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + (Frame*18), TextureOffset.Y, 18, 30), Color.White, rotation * MathHelper.PiOver2, new Vector2(9, 20), Scale, Se, depth);
        }
    }
}
