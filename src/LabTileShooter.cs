/*
 * Drives a stationary enemy that waits on frame 0 and then plays a throwing animation that fires
 * rocks at the player. On frame 0 it counts AttackTimer down. Once the timer is spent, an attack
 * starts only when the player is inside the attack rectangle, more than 100 units away and not
 * facing it. Frames then advance every 80 ms: frame 13 throws a B_TileRock, frames 7 to 15 repeat
 * while SecondTimer is under 2, and after frame 20 it returns to frame 0. CanAttack limits contact
 * damage to the active frames, and every player-collision override goes through that check.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class LabTileShooter : Enemy
    {
        public LabTileShooter(Vector3 position)
        {
            Name = "LabTileShooter";
            Position = position;
            StartPosition = position;
            Health = 3;
            GrappleOutcome = 0;

            Size = new Vector3(12, 16, 10);
            FrameSize = new Point(32, 23);
            Center = new Vector2(16, 14);
            DamageOffset = FrameSize.Y;
            // The first attack waits 1 to 2 seconds after spawning.
            AttackTimer = Game1.RandomNumber.Next(1000, 2000);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

        }


        public override bool CanAttack()
        {
            // Frames 3 through 17 inclusive.
            if (Frame > 2 && Frame < 18)
                return true;
            else
                return false;
        }


        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Frame == 0)
            {

                if (AttackTimer < 1)
                {
                    // While AttackTimer is spent, this test runs every update until the player is
                    // in range and looking away.
                    if(GetAttackRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) && GetDistanceToPlayer() > 100 && !Game1.player.IsFacing(Position, 0.1f))
                    {
                        Frame = 1;
                        Game1.playSoundCue("unlock_2", Position);
                    }
                }
                else
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            }
            else
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;

                    // Facing is chosen once per volley at frame 5, flipping when the player is to
                    // the right; frame 17 sets it back to unflipped.
                    if (Frame == 5 && Position.X < Game1.player.Position.X)
                        Se = SpriteEffects.FlipHorizontally;

                    if (Frame == 13)
                    {
                        // The rock spawns 16 units to the side at height 20; when flipped, the
                        // offset becomes −16 and is also passed to GetVelocityToPlayer.
                        int xOffset = 16;
                        if (Se == SpriteEffects.FlipHorizontally)
                            xOffset *= -1;
                        Game1.playSoundCue("throw_4", Position);
                        Game1.Projectiles.Add(new B_TileRock(new Vector3(Position.X + xOffset, 20, Position.Z), GetVelocityToPlayer(7, xOffset, 0)));
                    }
                    // Starting from 0, frame 16 jumps back to 7 twice, so frame 13 fires three
                    // rocks per volley.
                    if(Frame == 16 && SecondTimer < 2)
                    {
                        SecondTimer++;
                        Frame = 7;
                    }
                    if (Frame == 17)
                    {
                        Se = SpriteEffects.None;
                        Game1.playSoundCue("unlock_4", Position);
                    }

                    if (Frame > 20)
                    {
                        Frame = 0;
                        // Later volleys wait 3 to 4 seconds, longer than the first delay.
                        // SecondTimer is reset so the next volley loops again.
                        SecondTimer = 0;
                        AttackTimer = Game1.RandomNumber.Next(3000, 4000);

                    }
                }
            }

            DamageVelocity = Vector3.Zero;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);

        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame 0 draws at a fixed depth of 4 plus Zdepth; active frames sort by their Z.
            int zpos = (int)Position.Z;
            if (Frame == 0)
                zpos = 4;
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X,
                                TextureOffset.Y + DamageHeight,
                                FrameSize.X,
                                FrameSize.Y),
                Color.White, 0, Center, Scale, Se, zpos + Zdepth);
        }


        /// <summary>
        /// Contact with the player harms it only during frames 3 to 17.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (CanAttack())
                base.CollisionPlayer();
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            CollisionPlayer();
        }

        public override void PlayerCollisionX()
        {
            CollisionPlayer();

        }

        public override void PlayerCollisionZ()
        {
            CollisionPlayer();
        }



    }
}
