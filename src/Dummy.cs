/*
 * Implements a breakable training dummy that can drop in from above, spins when struck, and loses
 * its head after enough damage. The constructor sets a per-level head budget in headoff.
 * WeaponCollision spends that budget, accepting one hit per player swipe number. When the budget
 * runs out it switches to Row 1, credits an active CS_Tent_Sword or CS_ArrowGame, spawns a giblet
 * and calls Die. Update handles the drop and landing, and runs the spin animation, whose step and
 * delay both live in Velocity.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Dummy : LevelObject
    {
        public int dummyHit;
        /// <summary>
        /// Holds the swipe number of the last accepted hit. A hit carrying the same
        /// Game1.player.SwordSwipeNumberObj is ignored, so one swing counts once.
        /// </summary>
        private int lastHit;
        /// <summary>
        /// Sets how much damage the head takes before it comes off. Each hit is capped at 2, so the
        /// default of 4 needs at least two hits.
        /// </summary>
        private int headoff = 4;

        public Dummy(Vector3 position)
        {
            Name = "Dummy";
            Position = position;
            Size = new Vector3(10, 16, 8);
            Collidable = true;
            Breakable = true;
            PlayerSlideOff = false;
            Enemy_Collidable = true;

            if (Position.Y > 100)
            { Game1.playSoundCue("blank082"); }

            // These are level overrides. A value of 100000 makes the head effectively permanent,
            // because at 2 per hit that is 50000 hits. A value of 1 lets any hit remove the head.
            if (Game1.LevelName == "colosseum-interior.tmx" || Game1.LevelName == "overworld-16x19-dojo.tmx")
            {
                headoff = 100000;
            }
            else if (Game1.LevelName == "tent-arrow.tmx")
            {
                headoff = 1;
            }

            // The sprite comes either from an offset into the shared texture atlas, looked up by
            // name plus ".png", or from a separate texture loaded by name.
            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        
        /// <summary>
        /// Player collisions only reach the base class once the dummy has landed at Y 0.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            if (Position.Y==0)
            { base.onCollision(xz, entity); }
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            
            if (Game1.LevelName == "tent-arrow.tmx")
            {
                if (damageType!=WeaponTypes.Arrow)
                {
                    return;
                }
            }

            if (Position.Y == 0)
            {
                if (lastHit != Game1.player.SwordSwipeNumberObj)
                {
                    lastHit = Game1.player.SwordSwipeNumberObj;

                    dummyHit++;
                    if (Position.Y == 0)
                    {
                        // Velocity.X is reused as the spin step. Next(10) returns 0 to 9, so 7
                        // hits in 10 spin with +1. Clearing Velocity.Y resets the frame delay that
                        // Update grows, so the spin starts fast.
                        Velocity.X = -1;
                        if (Game1.RandomNumber.Next(10) > 2)
                        { Velocity.X = 1; }
                        Velocity.Y = 0;

                        bounce(4.5f,0.12f,1);

                        if (headoff > 0)
                        {
                            // Example: with headoff 4, a hit of 5 is capped to 2 and leaves 2. A
                            // second hit of 2 or more then brings it below 1.
                            if (damage > 2)
                            {
                                damage = 2;
                            }
                            headoff -= damage;

                            if (headoff < 1)
                            {
                                Row = 1;

                                if (Game1.CutSceneController != null)
                                {
                                    if (Game1.CutSceneController is CS_Tent_Sword)
                                    {
                                        ((CS_Tent_Sword)Game1.CutSceneController).Total_Destoryed++;
                                    }
                                    if (Game1.CutSceneController is CS_ArrowGame)
                                    {
                                        ((CS_ArrowGame)Game1.CutSceneController).Total_Destoryed++;
                                    }
                                }

                                Giblet g = new Giblet(Position + new Vector3(0, 64, 0), GetRandomVelocity(6, 9, 5, 9), 9, true, true, 1);
                                g.Alpha = 3;
                                Game1.Particles.Add(g);
                                Alpha = 4;
                                Game1.playSoundCue("blank052");
                                Die();
                            }
                        }

                        
                    }
                }


            }
            
        }

        public override void Update(GameTime gameTime)
        {
            // Velocity.Y doubles as the frame delay in milliseconds. It grows by 0.5 per update up
            // to 100, then by 3 to 6 per update. Once it reaches 200 the spin stops advancing.
            if (Velocity.Y < 200)
            {
                if (Velocity.Y < 100)
                { Velocity.Y += .5f; }
                else
                {
                    Velocity.Y += Game1.RandomNumber.Next(3, 7);
                }


                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > Velocity.Y)
                {
                    Timer = 0;

                    // Frame wraps within 0..18, so stepping -1 from frame 0 gives 18.
                    Frame += (int)Velocity.X;

                    if (Frame > 18)
                    {
                        Frame = 0;
                    }

                    if (Frame < 0)
                    {
                        Frame = 18;
                    }
                }
            }

            // The dummy drops 12 per update, and the overlap check runs before Y is clamped. From
            // a start of 120 it reaches exactly 0 after ten steps; from 110 it compares at -10.
            if (Position.Y > 0)
            {
                Position.Y -= 12;

                if (Position.Y <= 0)
                {

                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count(); i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Position == this.Position && Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;

                        }
                    }

                    Game1.playSoundCue("bombExplode_2");
                    Game1.Particles.Add(new Shockwave(Position, 0, 8, 0));
                    Game1.Camera.Shake(8, 0.95f);
                    Position.Y = 0;
                }
            }

            // A headless dummy fades by 0.02 per update and is cleared once Alpha drops below 0.1.
            if (Row == 1)
            { Alpha -= 0.02f; }
            if (Alpha < 0.1f)
            { this.Alive = false; }

            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Sheet cells are 16x21, with column Frame and row Row. Subtracting Y from Z lifts the
            // sprite while it falls.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + Row*21, 16, 21), Color.White * Alpha, 0, new Vector2(8, 16), Scale, SpriteEffects.None, Position.Z);

        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // In this overload, layer depth follows the mouse: camera center Y minus 360 plus
            // mouse Y. The sprite is drawn with the first cell at full opacity.
            float y = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            { y = (y / 64) * 64; }
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 21), Color.White, 0, new Vector2(8, 16), Scale, SpriteEffects.None, y);

        }

        public void Die()
        {
            this.Alive = false;

            Game1.Particles.Add(new SmokePuff(this.Position, 4, 4, false));
        }
    }
}
