/*
 * A ground enemy driven by a five-state machine. It idles, then either walks on a random heading
 * or, if the player is within AttackRadius.X, winds up and charges. Update advances the current
 * state through Timer, Frame and SecondTimer, which transitions reset, and copies walkVelocity
 * into Velocity while walking or running. It takes damage only on Row 1, which it uses while
 * dazed. CollisionPlayer hurts the player, and when a charge past its homing loop connects while
 * the player's DamageTimer stays below 1, it switches to Dazed. Dazed lasts 3000 ms before the
 * troll returns to Idle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Troll : Enemy
    {
        Animations animation = Animations.Idle;
        /// <summary>
        /// Update counter for dust: a puff spawns on every third update of PreRun and Run.
        /// </summary>
        int dodust = 0;
        /// <summary>
        /// Heading chosen on entering Walk or Run, then copied into Velocity on each update of
        /// those states.
        /// </summary>
        Vector3 walkVelocity = Vector3.Zero;

        public Troll(Vector3 position)
        {
            Name = "Troll";
            Health = 5;
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 6);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 22);
            Frame = 0;
            DamageOffset = FrameSize.Y * 2;
            puffOffset = 16;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            if (animation == Animations.Idle)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 200)
                {
                    Timer = 0;
                    SecondTimer++;
                    // Six 200 ms ticks, about 1.2 s at TimeDelta 1, pass before the troll decides
                    // what to do next.
                    if (SecondTimer > 5)
                    {
                        SecondTimer = 0;
                        if (GetDistanceToPlayer() < AttackRadius.X)
                        {
                            animation = Animations.PreRun;
                            Frame = 1;
                        }
                        else
                        {
                            animation = Animations.Walk;
                            Frame = 1;
                            walkVelocity = GetNewVelocity(2);
                        }
                    }
                }
            }
            else if(animation == Animations.PreRun)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        SecondTimer++;
                        // Frame starts at 1, so the wind-up plays 11 frame steps of just over 60
                        // ms, about 0.7 s, before charging.
                        if (SecondTimer > 2)
                        {
                            animation = Animations.Run;
                            SecondTimer = 0;
                            // This random heading is used only until Run's first 80 ms frame step,
                            // which re-aims at the player.
                            walkVelocity = GetNewVelocity(5);
                        }
                    }
                }
                dodust++;
                if (dodust > 2)
                {
                dodust = 0;

                    int x = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                    int z = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 12);
                       int s = 2;
                       
                       // The first random X is overwritten here. Dust lands 13 to 24 pixels behind
                       // the troll, to its left when moving right (Se None) and to its right when
                       // flipped, on the ground at Y 0.
                       if (Se == SpriteEffects.None)
                            x = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X - 12);
                        else
                            x = Game1.RandomNumber.Next((int)Position.X + 12, (int)Position.X + 24);                  

                Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z), new Vector3(Game1.RandomFloat(-100, 100, 100), 0, Game1.RandomFloat(-100, 100, 100)), new Vector3(s, 0, s), Color.White, 0, 0));
                }
            }
            else if(animation == Animations.Run)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    // During the first four-frame loop of the charge, the heading is re-aimed at
                    // the player every frame step. After that loop it stays locked.
                    if (SecondTimer < 1)
                        walkVelocity = GetVelocityToPlayer(5);
                    
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        SecondTimer++;
                        // Five loops of four frames at just over 80 ms each, roughly 1.6 s, run
                        // before the troll returns to Idle.
                        if (SecondTimer > 4)
                        {
                            animation = Animations.Idle;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }
                }
                Velocity = walkVelocity;
                
                dodust++;
                if (dodust > 2)
                {
                dodust = 0;

                    int x = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                    int z = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 12);
                       int s = 2;
                       
                       if (Se == SpriteEffects.None)
                            x = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X - 12);
                        else
                            x = Game1.RandomNumber.Next((int)Position.X + 12, (int)Position.X + 24);                  

                Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z), new Vector3(Game1.RandomFloat(-100, 100, 100), 0, Game1.RandomFloat(-100, 100, 100)), new Vector3(s, 0, s), Color.White, 0, 0));
                }
            }
            else if (animation == Animations.Walk)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        SecondTimer++;
                        if (SecondTimer > 4)
                        {
                            animation = Animations.Idle;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }
                }
                Velocity = walkVelocity;
            }
            else if (animation == Animations.Dazed)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 160)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                    }
                }
                // Unlike in the other states, SecondTimer here accumulates milliseconds, which is
                // why CollisionPlayer clears it before entering Dazed.
                SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (SecondTimer > 3000)
                {
                    animation = Animations.Idle;
                    // After 3000 ms the troll calls jump(16, 0.2f) and goes back to Row 0 sprites,
                    // which makes DamageMe ignore hits again.
                    jump(16, 0.2f);
                    Row = 0;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                }
            }

            // Zero horizontal velocity keeps the last facing; the dust placement reads this facing
            // on the next update.
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;            

            VelocityToZero(.2f);
            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White,
                0f,
                Center,
                Scale,
                Se,
                Position.Z + Zdepth);

            // The shadow uses column 4 of the first row, is centered on the frame, and is drawn at
            // fixed scale 4 instead of Scale, at ground Z with 30% opacity.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White * .3f,
                0f,
                new Vector2(FrameSize.X, FrameSize.Y)/2,
                4f,
                Se, 
                5 + Zdepth);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Hits are ignored unless Row is 1, which this class sets only when the troll becomes
            // dazed.
            if (Row == 1)
                base.DamageMe(otherPosition, damage, force);
        }

        public override void CollisionPlayer()
        {
            if (animation != Animations.Dazed)
            {
                // Captured before the state is reset to Idle below, because the reset would erase
                // whether a charge was in progress.
                bool wasRunning = animation == Animations.Run;
                animation = Animations.Idle;
                Frame = 0;
                Row = 0;
                Timer = 0;

                Game1.player.DamageMe(Position, 1, 8, false);
                Game1.Particles.Add(new Shockwave(Game1.player.Position, 0, 6));
                Game1.Camera.Shake(8, .98f);

                // The daze triggers only if the player's DamageTimer is still below 1 after the
                // hit and the charge is past its homing loop (SecondTimer above 0).
                if (Game1.player.DamageTimer < 1)
                    if (wasRunning && SecondTimer > 0)
                    {
                        DazedTimer = 3000;
                        Game1.Particles.Add(new Shockwave(Position, 0, 6));
                        Game1.playSoundCue("blank102");
                        Game1.playSoundCue("blank122");
                        animation = Animations.Dazed;
                        // Row must be 1 before the DamageMe call below, or the override would not
                        // pass it to the base.
                        Row = 1;
                        DazedTimer = 3000;
                        DamageMe(Game1.player.Position, 0, 4);
                    }
                // Cleared on every non-dazed contact, so the next state counts from zero and Dazed
                // can count milliseconds from zero.
                SecondTimer = 0;
            }
        }
        
        public override void HitSomething()
        {
        	// Raising SecondTimer to 3 ends Run homing at once and leaves only two more loops
        	// before Idle; Walk is shortened the same way.
        	if (SecondTimer < 3) SecondTimer = 3;
        	
        	base.HitSomething();
        }

        private enum Animations
        {
            Idle,
            PreRun,
            Run,
            Walk,
            Dazed
        }
    }
}
