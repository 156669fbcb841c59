/*
 * A bird companion that trails the player and, after AttackEnemies, flies a staged attack. Stage 0
 * chases the given enemy, stage 1 picks the nearest other attackable enemy, stage 2 chases it, and
 * stage 3 flies back to the player. Each hit sends it onward or home, depending on the player's
 * TomahawkUpgrade count. During an attack it also collects stopped coins and pickups and strikes
 * breakable objects inside a wide box around it. Outside an attack it follows the player once it
 * falls behind and slows to a stop. Update drives both modes and sets the sprite facing from the
 * sign of Velocity.X.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class PlayerFalcon : LevelObject
    {
        /// <summary>
        /// This is true from AttackEnemies until the bird, in stage 3, reaches the 128x128 box
        /// around the player.
        /// </summary>
        public bool attacking;
        /// <summary>
        /// Milliseconds per animation frame. It is 80 when idle and 60 while attacking, so the
        /// animation runs faster during an attack.
        /// </summary>
        public int fps = 120 - 40;
        private int stage;
        /// <summary>
        /// The number of enemy-overlap updates in the current attack, compared with TomahawkUpgrade
        /// to decide whether to chain to another enemy.
        /// </summary>
        private int lifeLoop;
        private Enemy targetEnemy;

        public PlayerFalcon(Vector3 position)
        {
            Name = "PlayerFalcon";
            Position = position;
            // Y is the height above the ground. The bird starts at 50, the height stage 3 climbs
            // back to, while stages 0 to 2 sink toward 32.
            Position.Y = 50;
            Collidable = false;
            SaveToMap = false;
            Size = new Vector3(12, 0, 6);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 20);
            Row = 1;
             

            // The texture comes either from an atlas offset or from a separate texture loaded by
            // name, and Draw uses TextureOffset in both cases.
            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public void AttackEnemies(Enemy target)
        {
            // Resetting stage and lifeLoop here makes every attack start with a fresh chase and
            // hit count.
            targetEnemy = target;
            stage = 0;
            lifeLoop = 0;
            fps = 60;
            attacking = true;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)(gameTime.ElapsedGameTime.TotalSeconds) * Game1.TimeDelta);


            Timer += gameTime.ElapsedGameTime.Milliseconds;

            // Leftover milliseconds are dropped when Timer resets to 0. With fps 80, the frame
            // advances on the first update where the total passes 80, cycling through 0 to 3.
            if (Timer > fps)
            {
                Timer = 0;
                Frame++;

                if (Frame > 3)
                {
                    Frame = 0;
                }
            }

            if (attacking)
            {
                // Height changes by 1 on each update, not scaled by TimeDelta.
                if (stage < 3)
                {
                    if (Position.Y > 32)
                    {
                        Position.Y -= 1;
                    }
                }
                else
                {
                    if (Position.Y < 50)
                    {
                        Position.Y += 1;
                    }
                }

                // If the chased enemy's Health falls below 1, the bird abandons the chase and
                // heads home.
                if (stage == 0 || stage == 2)
                {
                    if (targetEnemy != null)
                        if (targetEnemy.Health < 1)
                        {
                            Console.WriteLine("null target");
                            stage = 3;
                        }
                }

                if (stage == 0)
                {
                    // The bird re-aims on every update at the target's current X/Z position,
                    // scaling the AngleToVector direction by 12.
                    Vector2 v = new Vector2(targetEnemy.Position.X - Position.X, targetEnemy.Position.Z - Position.Z);
                    float a = VectorToAngle(v);
                    Vector2 v2 = AngleToVector(a) * 12;
                    Velocity = new Vector3(v2.X, 0, v2.Y);
                }
                else if (stage == 1)
                {
                    // The search skips enemies within 64 units, so one still overlapping the bird
                    // is not chosen again, and it only accepts enemies nearer than 1000. A strict
                    // less-than keeps the earlier index on ties. For example, distances 50, 200
                    // and 120 select index 2. This stage resolves within a single update.
                    int closestenemy = 1000;
                    int closestenemyID = -1;

                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        if (Game1.CurrentLevel.Enemies[i].CanAttack())
                        {
                            int dist = (int)Vector2.Distance(new Vector2(Position.X, Position.Z), Game1.CurrentLevel.Enemies[i].PositionV2());

                            if (dist > 64 && dist < closestenemy)
                            {
                                closestenemy = dist;
                                closestenemyID = i;
                            }
                        }
                    }

                    if (closestenemyID != -1)
                    {
                        targetEnemy = Game1.CurrentLevel.Enemies[closestenemyID];
                        stage = 2;
                        Console.WriteLine(closestenemyID.ToString());
                    }
                    else
                    {
                        // With no eligible enemy left, the bird returns to the player.
                        stage = 3;
                    }
                }
                else if (stage == 2)
                {
                    Vector2 v = new Vector2(targetEnemy.Position.X - Position.X, targetEnemy.Position.Z - Position.Z);
                    float a = VectorToAngle(v);
                    Vector2 v2 = AngleToVector(a) * 12;
                    Velocity = new Vector3(v2.X, 0, v2.Y);
                }
                else if (stage == 3)
                {
                    // The return leg uses the same steering as the chase, aimed at the player.
                    Vector2 v = new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z);
                    float a = VectorToAngle(v);
                    Vector2 v2 = AngleToVector(a) * 12;
                    Velocity = new Vector3(v2.X, 0, v2.Y);
                }

                // Only X and Z move here; Y is handled by the height steps above.
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;

                Rectangle rec = GetRectangle();
                Rectangle larea = new Rectangle((int)Game1.player.Position.X - 64, (int)Game1.player.Position.Z - 64, 128, 128);
                // The attack ends only on the return leg. Velocity is left as it is, and the idle
                // branch then decays it.
                if (rec.Intersects(larea) && stage == 3)
                {
                    attacking = false;
                    fps = 120 - 40;
                }

                rec = GetRectangle();
                // Every attackable enemy overlapping the bird is hit in this update. lifeLoop
                // counts each such overlap on every update, for as long as CanAttack stays true.
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    if (Game1.CurrentLevel.Enemies[i].CanAttack())
                    {
                        larea = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        if (larea.Intersects(rec))
                        {
                            lifeLoop++;

                            // With TomahawkUpgrade 3, the first hit goes to stage 1, lifeLoop 2
                            // goes to stage 1, and lifeLoop 3 goes to stage 3. A hit while
                            // returning with lifeLoop still below the upgrade count sends the bird
                            // back to stage 1.
                            if (stage == 0)
                            {
                                if (Game1.player.TomahawkUpgrade == 1)
                                {
                                    stage = 3;
                                }
                                else
                                {
                                    stage = 1;
                                }
                            }
                            else
                            {
                                if (lifeLoop < Game1.player.TomahawkUpgrade)
                                {
                                    stage = 1;
                                }
                                else
                                {
                                    stage = 3;
                                }
                            }

                            bounce(4.5f);
                            Game1.playSoundCue("blank013");

                            // A CanyonSkeleton dies outright and leaves a giblet at height 40. Any
                            // other enemy takes 2 damage from a point one velocity step behind the
                            // bird.
                            if (Game1.CurrentLevel.Enemies[i] is CanyonSkeleton)
                            {
                                Game1.CurrentLevel.Enemies[i].Die();
                                Game1.Particles.Add(new Giblet(new Vector3((int)Position.X, 40, (int)Position.Z), GetRandomVelocity(2, 7, 4, 6), 200, true, true));
                            }
                            else
                            {
                                Game1.CurrentLevel.Enemies[i].DamageMe(Position - Velocity, 2, 8);//get knocked back by less than a player - velocity
                            }
                        }
                    }
                }

                //Falcon Itemget
                rec = new Rectangle((int)Position.X - (int)Size.X * 3, (int)Position.Z - (int)Size.Z * 3, (int)Size.X * 6, (int)Size.Z * 6);
                // The box spans 6 times Size around the bird, so Size (12, 0, 6) gives 72x36
                // starting at X-36, Z-18. Only items whose Stopped flag is set can be collected.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is Coin_PU)
                    {
                        if (((Coin_PU)Game1.CurrentLevel.LevelObjects[i]).Stopped == true)
                        {
                            larea = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (larea.Intersects(rec))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                Game1.player.ChangeGoldAmount(1);
                            }
                        }
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i] is PickUpItem)
                    {
                        if (((PickUpItem)Game1.CurrentLevel.LevelObjects[i]).Stopped == true)
                        {
                            larea = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (larea.Intersects(rec))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                // A pickup with IDNumber 0 plays a sound and adds 1 health, capped
                                // at MaxHealth. Any other pickup is simply removed.
                                if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 0)
                                {
                                    Game1.playSoundCue("blank098");
                                    if (Game1.player.Health < Game1.player.MaxHealth)
                                    {
                                        Game1.player.Health++;
                                    }
                                }
                            }
                        }
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].Breakable == true)
                    {
                        larea = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (larea.Intersects(rec))
                        {
                            // Breakable objects inside the box get WeaponCollision on every update
                            // they overlap.
                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Sword);
                        }
                    }
                }
            }
            else
            {
                // The bird only re-aims at speed 3 when it is farther than 130 from the player.
                // Otherwise its existing velocity decays by 0.2 per update.
                if (GetDistanceToPlayer() > 130)
                {
                    Velocity = GetVelocityToPlayer(3);
                }

                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;
                VelocityToZero(0.2f);
            }

            // When Velocity.X is zero, the last facing is kept.
            if (Velocity.X > 0)
            {
                Se = SpriteEffects.None;
            }
            else if (Velocity.X < 0)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source cell is column Frame in row Row of 32x32 cells from TextureOffset. Y
            // lifts the sprite above its ground position.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
            new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White,
            0, Center, Scale, Se, Position.Z + Zdepth);

            // The shadow always uses column 4 of row 0, drawn at ground level at 30% alpha on a
            // fixed depth of 5 plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y + 0, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, Scale, Se, 5f + Zdepth);
        }

        /// <summary>
        /// offsetx and offsetz shift the point that is aimed from. The result has no Y component.
        /// </summary>
        public Vector3 GetVelocityToPlayer(float force = 1.5f, int offsetx = 0, int offsetz = 0)
        {
            Vector2 v = new Vector2(Game1.player.Position.X - (Position.X + offsetx), Game1.player.Position.Z - (Position.Z + offsetz));
            float a = VectorToAngle(v);
            Vector2 v2 = AngleToVector(a) * force;
            return new Vector3(v2.X, 0, v2.Y);
        }

        /// <summary>
        /// Each axis moves toward zero by speed times TimeDelta. Then any component inside (-speed,
        /// speed) snaps to 0, using the unscaled speed. For example, X 0.5 with speed 0.2 and
        /// TimeDelta 1 becomes 0.3, then 0.1, which snaps to 0.
        /// </summary>
        public void VelocityToZero(float speed = 0.2f)
        {
            if (Velocity.X > 0)
            {
                Velocity.X -= speed * Game1.TimeDelta;
            }
            if (Velocity.X < 0)
            {
                Velocity.X += speed * Game1.TimeDelta;
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= speed * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += speed * Game1.TimeDelta;
            }

            if (Velocity.Z > -speed && Velocity.Z < speed)
            {
                Velocity.Z = 0;
            }
            if (Velocity.X > -speed && Velocity.X < speed)
            {
                Velocity.X = 0;
            }
        }
    }
}
