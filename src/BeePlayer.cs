/*
 * A short-lived flying helper that pops in with a tween, wanders with random drift, steers toward
 * the nearest enemy whose CanAttack is true, and dies when it touches an attackable enemy (dealing
 * damage) or when its lifetime runs out. Update runs in a fixed order each frame: pick a drift,
 * animate, choose a steering target, ease newVelocity toward it, move on X and Z, test enemy
 * contact, bob on Y, then count down life and set facing and shadow. Velocity holds the target
 * heading and newVelocity the smoothed one actually applied. Draw lifts the body by height above a
 * ground shadow sized from that height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class BeePlayer : LevelObject
    {
        /// <summary>
        /// Target height for the vertical bob. It alternates between a low band (14 to 17) and a
        /// high band (44 to 47) each time the bee gets within 1 unit of it.
        /// </summary>
        int desY = 16;
        /// <summary>
        /// Vertical speed, nudged 0.1 per frame toward desY and kept close to the range -1 to 1.
        /// </summary>
        float velY;
        Vector2 randomMoveVelocity = new Vector2(0, 0);
        float shadowScale;
        float shadowAlpha;
        /// <summary>
        /// Counts up from a negative value to 1, and reaching 1 triggers a new steering choice.
        /// Starting at 0, the first Update already picks one.
        /// </summary>
        int AttackTimer;
        /// <summary>
        /// Frames left in the current drift cycle. While it is above 40 the random drift applies,
        /// so each cycle opens with a drift phase.
        /// </summary>
        int randomMoveTimer = 60;
        /// <summary>
        /// Smoothed X/Z velocity actually added to Position. It steps 0.1 per frame toward
        /// Velocity, so turns are gradual.
        /// </summary>
        Vector3 newVelocity = Vector3.Zero;
        Vector3 DamageVelocity = Vector3.Zero;
        /// <summary>
        /// Lifetime in milliseconds, 8000 to 8999 because Next excludes its upper bound.
        /// </summary>
        int lifeTimer = Game1.RandomNumber.Next(8000, 9000);

        public BeePlayer(Vector3 position)
        {
            Name = "BeePlayer";
            Position = position;
            Size     = new Vector3(12,16, 6);
            Health   = 1;
            // Left out of normal collision and map saving; enemy contact is tested in Update
            // instead.
            Collidable = false;
            Enemy_Collidable = false;
            SaveToMap = false;

            if (Game1.USE_TAOS == false)
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
            else // Game1.USE_TAOS == true
            {
                Sprite = Game1.ta_en_1;
                TextureOffset = Game1.TextureOffsets_Enemies["Bee.png"];
            }

            // Starts at scale 0 and grows to 1 over one second of tweener time with an
            // overshooting BackOut ease, advanced by the tweener.Update call in Update.
            Scale = 0;
            tweener.Tween(this, new { Scale = 1 }, 1).Ease(Ease.BackOut);
            Game1.Particles.Add(new SmokePuff(position, 2, 4, false));
        }

        public override void onCollision(string xz, Player entity) { }
        public override void onCollision(string xz, Enemy enem) { }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (randomMoveTimer > 0)
            {
                randomMoveTimer--;
                // When the countdown expires a new drift is drawn. Each axis gets Next(-20, 20) /
                // 10, so -2.0 to 1.9 in steps of 0.1. The cycle restarts at 60 to 89 frames, which
                // puts its first 20 to 49 frames in the drift phase.
                if (randomMoveTimer < 1)
                {
                    randomMoveVelocity = new Vector2(Game1.RandomNumber.Next(-20, 20) / (10f), Game1.RandomNumber.Next(-20, 20) / (10f));
                    randomMoveTimer = Game1.RandomNumber.Next (60, 90);
                }
            }

            // Timer collects elapsed milliseconds. Past 80 ms the frame advances, looping through
            // frames 0 to 4.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame > 4)
                {
                    Frame = 0;
                }
            }

            if (AttackTimer < 1)
            {
                AttackTimer++;
            }

            // A random heading at speed 2 is the fallback. AttackTimer is reset to -20..-6, so
            // without a target the next choice comes 7 to 21 frames later.
            if (AttackTimer > 0)
            {
                float a = Game1.RandomFloat(-314, 314, 100);
                AttackTimer = Game1.RandomNumber.Next(-20, -5);
                Vector2 rotFinal = (AngleToVector(a) * 2);

                // Finds the enemy nearest on the ground plane (X and Z) among those whose
                // CanAttack is true, starting from a distance of 1000000.
                int index = -1;
                float dis = 1000000;
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    if (Game1.CurrentLevel.Enemies[i].CanAttack() == true)
                    {
                        float d = Vector2.Distance(new Vector2(Position.X, Position.Z), new Vector2(Game1.CurrentLevel.Enemies[i].Position.X, Game1.CurrentLevel.Enemies[i].Position.Z));
                        if (d < dis)
                        {
                            dis = d;
                            index = i;
                        }
                    }
                }
                // With a target, the heading points straight at it at speed 3 and AttackTimer goes
                // to 0. The next Update therefore re-aims, tracking the target every frame.
                if (index != -1)
                {
                    AttackTimer = 0;
                    a = VectorToAngle(new Vector2(Game1.CurrentLevel.Enemies[index].Position.X - Position.X, Game1.CurrentLevel.Enemies[index].Position.Z - Position.Z));
                    rotFinal = AngleToVector(a) * 3;
                }
                Velocity = new Vector3(rotFinal.X, 0, rotFinal.Y);
            }

            // Each axis of newVelocity moves 0.1 per frame toward Velocity; going from 0 to 3
            // takes 30 frames.
            if (Velocity.X < newVelocity.X) { newVelocity.X -= 0.1f; }
            if (Velocity.X > newVelocity.X) { newVelocity.X += 0.1f; }
            if (Velocity.Z < newVelocity.Z) { newVelocity.Z -= 0.1f; }
            if (Velocity.Z > newVelocity.Z) { newVelocity.Z += 0.1f; }

            // In the drift phase the step is the drift plus half the steered speed; afterwards it
            // is the full steered speed. Example: drift X 1.5 and newVelocity X 3 give 3.0 per
            // frame either way.
            if (randomMoveTimer > 40)
            {
                Position.X += randomMoveVelocity.X;
                Position.X += newVelocity.X / 2;
            }
            else
            {
                Position.X += newVelocity.X;
            }

            if (randomMoveTimer > 40)
            {
                Position.Z += randomMoveVelocity.Y;
                Position.Z += newVelocity.Z / 2;
            }
            else
            {
                Position.Z += newVelocity.Z;
            }

            Rectangle cBox = GetRectangle();
            
            // Every attackable enemy whose rectangle touches the bee's gets DamageMe with the
            // bee's position. Each hit also marks the bee dead, puffs smoke and adds one to both
            // player counters. There is no break, so several enemies can be hit in the same frame.
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].CanAttack() == true)
                {
                    Rectangle pBox = Game1.CurrentLevel.Enemies[i].GetRectangle();
                    if (pBox.Intersects(cBox) == true)
                    {
                        Alive = false;
                        Game1.Particles.Add(new SmokePuff(Position, 2, 4, false));
                        Game1.player.SwordSwipeNumber++;
                        Game1.player.SwordSwipeNumberObj++;
                        Game1.CurrentLevel.Enemies[i].DamageMe(Position, 1, 6);
                        
                    }
                }
            }

            // Accelerates toward desY by 0.1 per frame while the speed in that direction is under
            // 1, giving a soft bob that can overshoot slightly.
            if (Position.Y > desY && velY > -1)
            {
                velY -= 0.1f;
            }
            else if (Position.Y < desY && velY < 1)
            {
                velY += 0.1f;
            }
            Position.Y += velY;
            // Once within 1 unit, the target flips band: a low target (below 32) becomes 44..47,
            // and a high one becomes 14..17.
            if (Position.Y > desY - 1 && Position.Y < desY + 1)
            {
                if (desY < 32)
                {
                    desY = Game1.RandomNumber.Next(44, 48);
                }
                else
                {
                    desY = Game1.RandomNumber.Next(14, 18);
                }
            }


            // Expiry kills the bee with a sound and a larger smoke puff than the spawn puff.
            lifeTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTimer < 0)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                SmokePuff sp = new SmokePuff(Position, 3, 4, false);
                Game1.Particles.Add(sp);
            }

            // Facing follows the sign of the target velocity plus drift on X; an exact 0 keeps the
            // previous facing.
            if (Velocity.X + randomMoveVelocity.X > 0)
            {
                Se = SpriteEffects.None;
            }
            else if (Velocity.X + randomMoveVelocity.X < 0)
            {
                Se = SpriteEffects.FlipHorizontally;
            }

            // The shadow fades and shrinks with height. At Y 16 it has alpha 0.32 and scale about
            // 2.89; at Y 46, alpha 0.17 and scale about 2.69.
            shadowAlpha = 0.4f - Position.Y / 200;
            shadowScale = 3f - Position.Y / 150;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is drawn at Z minus Y so height lifts it up the screen. It uses 16 by 12
            // frames laid side by side and Position.Z as depth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), 
                new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 12), 
                Color.White, 0.0f, new Vector2(8, 10), Scale, Se, Position.Z);
            // The shadow reuses the same frame, tinted black, at ground position (X, Z).
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), 
                new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 12), 
                Color.Black * shadowAlpha, 0.0f, new Vector2(8, 10), shadowScale, Se, Position.Z);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float draw_worldly = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
            {
                draw_worldly = (draw_worldly / 64) * 64;
            }
            draw_worldly = (draw_worldly / 4) * 4;

            // Editor preview: the first frame at scale 4 at the given screen position.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 12), Color.White, 0.0f, new Vector2(8, 10), 4, SpriteEffects.None, draw_worldly);
        }
    }
}
