/*
 * A thrown weapon that homes onto a chosen enemy, bounces on to further enemies, then flies back
 * to the player, who catches it. Its behaviour follows stage: 0 chases the first target, 1 picks
 * the nearest next enemy, 2 chases that enemy, and 3 returns. The hits counted in lifeLoop are
 * compared with the player's TomahawkUpgrade to decide when to return. Each update steers, moves,
 * checks the catch and hits enemies. It also sweeps a larger box over level objects to collect
 * resting coins and pickups and to strike breakables.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Tomahawk : Projectile
    {
        /// <summary>
        /// stage holds the state described above, and lifeLoop counts enemy hits so far.
        /// </summary>
        private int stage, lifeLoop;
        Enemy targetEnemy;
        /// <summary>
        /// A second Tweener, kept apart from the inherited one, runs only the repeating sound
        /// timer.
        /// </summary>
        Tweener tweener1 = new Tweener();

        public Tomahawk(Vector3 position, Enemy target)
        {
            Size = new Point(8, 8);
            Position = position;
            targetEnemy = target;

            bounce(4.2f, 0.3f, 1, false);
            // Plays a sound cue every 0.2 s of scaled time for as long as the tomahawk updates.
            tweener1.Timer(.2f, 0f).Repeat(-1).OnComplete(delegate ()
            {
                Game1.playSoundCue("foot_grass");
            });
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            tweener1.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Frames advance every 60 ms of TimeDelta-scaled time. The four frames become quarter
            // turns in Draw.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60f)
            {
                Frame++;
                Timer = 0f;
                if (Frame > 3)
                    Frame = 0;
            }

            //update before end if target or enemy dies
            if (stage == 0 || stage == 2)
            {
                // A target with health below 1 sends the tomahawk home instead of chasing it.
                if (targetEnemy != null && targetEnemy.Health < 1)        //stage 0 or 2 targetting enemy is dead
                {
                    System.Console.WriteLine("null target");
                    stage = 3;
                }
            }

            if (stage == 0)//locked onto the initial target
            {
                // Velocity is rebuilt every update from the angle to the target's current X/Z,
                // scaled by 12, so the tomahawk follows a moving enemy. Height velocity stays 0.
                float Angle = VectorToAngle(new Vector2(targetEnemy.Position.X - Position.X, targetEnemy.Position.Z - Position.Z));
                Vector2 v = AngleToVector(Angle) * 12f;
                Velocity = new Vector3(v.X, 0f, v.Y);
            }
            else if (stage == 1)//free floating from hitting an enemy
            {
                //find an enemy
                int best = 1000, enemyID = -1;
                // Picks the nearest attackable enemy that is farther than 64 and nearer than 1000.
                // Example: enemies at 50, 300 and 1200 give the one at 300. With none found, stage
                // goes to 3. This stage always leaves in the same update, so the move below keeps
                // the previous velocity.
                int dist = 0;
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    if (Game1.CurrentLevel.Enemies[i].CanAttack())//check that it is alive
                    {
                        dist = (int)Vector2.Distance(new Vector2(Position.X, Position.Z), Game1.CurrentLevel.Enemies[i].PositionV2());
                        if (dist > 64 && dist < best)
                        {
                            best = dist;
                            enemyID = i;
                        }
                    }
                }

                if (enemyID != -1)
                {
                    targetEnemy = Game1.CurrentLevel.Enemies[enemyID];
                    stage = 2;
                    System.Console.WriteLine(enemyID.ToString());
                }
                else
                {
                    stage = 3;
                }
            }
            else if (stage == 2)//locked onto the next target after hitting an enemy
            {
                float Angle = VectorToAngle(new Vector2(targetEnemy.Position.X - Position.X, targetEnemy.Position.Z - Position.Z));
                Vector2 v = AngleToVector(Angle) * 12f;
                Velocity = new Vector3(v.X, 0f, v.Y);
            }
            else if (stage == 3)//return to player
            {
                float Angle = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
                Vector2 v = AngleToVector(Angle) * 12f;
                Velocity = new Vector3(v.X, 0f, v.Y);
            }

            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;

            {//check Player
                Rectangle b = GetRectangle();
                Rectangle r = new Rectangle((int)Game1.player.Position.X - 24, (int)Game1.player.Position.Z - 16, 48, 32);
                // The catch only counts while returning. It does not return early, so the checks
                // below still run during this update.
                if (b.Intersects(r) && stage == 3)
                {
                    Alive = false;
                    Game1.playSoundCue("blank017");
                    Game1.ControllerShaker.Shake(.6f, 800, .05f);
                    Game1.player.bounce(4.2f, .1f, 1);
                }
            }

            // A hit sets this to 16, so the next 15 updates skip the enemy check.
            if (IgnoreCollision > 0) IgnoreCollision--;
            if (IgnoreCollision < 1)
            {//collision
                Rectangle b = GetRectangle();

                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    if (Game1.CurrentLevel.Enemies[i].CanAttack())
                    {
                        Rectangle r = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        if (r.Intersects(b))
                        {
                            lifeLoop++;
                            // With TomahawkUpgrade at 1 or more, it makes exactly that many hits
                            // before turning home. Example: with 3, hits 1 and 2 go to stage 1,
                            // and hit 3 sets stage 3.
                            if (stage == 0)
                            {
                                if (Game1.player.TomahawkUpgrade == 1)
                                    stage = 3;
                                else 
                                stage = 1;
                            }
                            else
                            {
                                if (lifeLoop < Game1.player.TomahawkUpgrade)
                                    stage = 1;
                                else
                                    stage = 3;
                            }

                            // The loop does not stop, so other enemies overlapping in the same
                            // update are hit too. An enemy whose DamageTimer is still running
                            // takes no damage, but the stage change, bounce and sound still
                            // happen.
                            IgnoreCollision = 16;
                            bounce(4.5f, .1f, 1, false);
                            Game1.playSoundCue("blank013");
                            if (Game1.CurrentLevel.Enemies[i].DamageTimer < 1)
                                Game1.CurrentLevel.Enemies[i].DamageMe(Position - Velocity, 3, 8f);
                        }
                    }
                }
            }

            {//grass collision ect
                // This 64×64 box (eight sizes) around the tomahawk is larger than its enemy hit
                // box and is used only for level objects.
                Rectangle b = new Rectangle((int)Position.X - Size.X * 4, (int)Position.Z - Size.Y * 4, Size.X * 8, Size.Y * 8);

                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is Coin_PU)
                    {
                        // Only coins that have come to rest are collected.
                        if (((Coin_PU)Game1.CurrentLevel.LevelObjects[i]).Stopped)
                        {
                            Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();

                            if (r.Intersects(b))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                Game1.player.ChangeGoldAmount(1);
                            }
                        }
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i] is PickUpItem)
                    {
                        if (((PickUpItem)Game1.CurrentLevel.LevelObjects[i]).Stopped)
                        {
                            Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(b))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                // Any resting pickup is removed, but only IDNumber 0 also restores
                                // 1 health, capped at MaxHealth.
                                if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 0)
                                {
                                    Game1.playSoundCue("blank098");
                                    if (Game1.player.Health < Game1.player.MaxHealth)
                                        Game1.player.Health++;
                                }
                            }
                        }
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                    {
                        // A breakable takes a sword-type hit of 4 on every update it overlaps the
                        // box.
                        Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (r.Intersects(b))
                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Sword);
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rotation steps by -90° per frame, so the four frames make one spin. The shadow is
            // drawn at ground level in 30% black.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(560, 304, 32, 32), Color.White, -Frame * MathHelper.PiOver2, new Vector2(16), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(560, 304, 32, 32), Color.Black * .3f, -Frame * MathHelper.PiOver2, new Vector2(16), Scale, Se, 5 + Zdepth);
        }
    }
}
