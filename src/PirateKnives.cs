/*
 * Drives a pirate enemy that idles, wanders and, when the player is within 350 and its cooldown is
 * spent, throws two knives in one attack. Update runs an Idle/Walk/Attack state machine gated by
 * DamageTimer and adds ThrowingKnife projectiles at fixed attack frames. Draw renders the body and
 * a water ripple. Damage causes no state change here, so an attack in progress continues through
 * hits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class PirateKnives : Enemy
    {
        enum Animations
        {
            Idle,
            Walk,
            Attack,
        }
        Animations animation;

        bool inwater;

        /// <summary>
        /// Health is 5, with 28 by 24 frames and origin (14,19). The texture comes from the shared
        /// atlas when USE_TAOS is set, and from its own file otherwise.
        /// </summary>
        public PirateKnives(Vector3 position)
        {
            Name = "PirateKnives";
            Health = 5;
            Position = position;
            StartPosition = position;
            Size = new Vector3(12, 17, 6);
            FrameSize = new Point(28, 24);
            Center = new Vector2(14, 19);
            DamageOffset = FrameSize.Y * 2;
            puffOffset = 16;

            CollisionInts = new int[] {(int)ObjectManager.Objects.CuttersGrass,
                (int)ObjectManager.Objects.Box,(int)ObjectManager.Objects.Urn,(int)ObjectManager.Objects.TreeRound,
                (int)ObjectManager.Objects.Stump,(int)ObjectManager.Objects.MiniTree,(int)ObjectManager.Objects.MiniTree_Snow,
                (int)ObjectManager.Objects.MiniTree_Autumn,(int)ObjectManager.Objects.Sunflower,(int)ObjectManager.Objects.Cutters_Wood,
                (int)ObjectManager.Objects.Crate};

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }


        }


        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


            inwater = false;
            int xx = (int)Position.X / 64;
            int zz = (int)Position.Z / 64;
            // Looks up the 64-pixel tile under the pirate, with a bounds check before indexing
            // Grid_Collision.
            if (xx > -1 && zz > -1 && xx < Game1.CurrentLevel.Width && zz < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[zz, xx] == (int)Tiles.BarrierWater)
                    inwater = true;
            }
            

            // The AI only advances while DamageTimer is below 100.
            if (DamageTimer < 100)
            {
                if (AttackTimer > 0)
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (animation == (int)Animations.Idle)
                {
                    VelocityToZero(.3f);
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        animation = Animations.Walk;
                        Velocity = GetNewVelocity(2);

                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }
                }

                else if (animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Walk frames run 1 through 8 on row 0, one per 100 ms.
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 8)
                        {
                            Frame = 1;
                        }

                    }

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Walking stops on timeout or within 100 of the player. The attack check after
                    // it can still switch to Attack in the same frame.
                    if (SecondTimer < 1 || GetDistanceToPlayer() < 100)
                    {
                        Timer = 0;
                        Row = 0;
                        Frame = 0;
                        animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }

                    // The attack uses row 1, and facing toward the player stays fixed for the
                    // whole attack.
                    if (GetDistanceToPlayer() < 350 && AttackTimer < 1) 
                    {
                        animation = Animations.Attack;
                        Row = 1;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;

                        if (Game1.player.Position.X < Position.X)
                            Se = SpriteEffects.FlipHorizontally;
                        else
                            Se = SpriteEffects.None;


                    }

                }

                else if (animation == Animations.Attack)
                {
                    VelocityToZero(.2f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Attack frames step every 80 ms.
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // Knives leave on frames 2 and 6, each starting at the pirate's position
                        // with speed 8 toward the player, aimed afresh at each throw and added to
                        // Game1.Projectiles.
                        if (Frame == 2 || Frame == 6)
                        {
                            Game1.playSoundCue("blank106");
                            Game1.Projectiles.Add(new ThrowingKnife(Position, GetVelocityToPlayer(8, 0,0)));
                        }
                        // The frame after each throw holds for about 1080 ms, because Timer
                        // restarts at -1000 and must pass 80. The first knife flies at about 160
                        // ms and the second at about 1400 ms.
                        if (Frame == 3 || Frame == 7)
                            Timer = -1000;
                        // After frame 10 the pirate idles for 500 to 999 ms with a 3000 ms
                        // cooldown.
                        if (Frame > 10)
                        {
                            AttackTimer = 3000;
                            Timer = 0;
                            Row = 0;
                            Frame = 0;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(500, 1000);
                        }
                    }
                }
            }

            // Outside attacks, facing follows the sign of Velocity.X; zero keeps the last facing.
            if (animation != Animations.Attack)
            {
                if (Velocity.X < 0)
                    Se = SpriteEffects.FlipHorizontally;
                else if (Velocity.X > 0)
                    Se = SpriteEffects.None;
            }

            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }




        public override void Draw(SpriteBatch spriteBatch)
        {
            {
                // The column comes from Frame and the row from Row plus DamageHeight; screen Y is
                // Z minus height.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                    Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);

                if (inwater)
                {
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1296 + (Frame % 2) * 16, 155, 16, 5), 
                        Color.White, 0, new Vector2(8, 1), Scale, Se, Position.Z + Zdepth + .19f);
                }
            }
        }

        /// <summary>
        /// Touching the player cancels any action, including an attack, and idles the pirate for
        /// 1000 to 1499 ms.
        /// </summary>
        public override void CollisionPlayer()
        {
            Frame = 0;
            Row = 0;
            Timer = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            base.CollisionPlayer();
        }

        /// <summary>
        /// Defers entirely to the base handler, keeping the current state and timers.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            base.DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// Caps the remaining idle or walk time at 2000 ms.
        /// </summary>
        public override void HitSomething()
        {
            if (SecondTimer > 2000)
                SecondTimer = 2000;
        }
    }
}
