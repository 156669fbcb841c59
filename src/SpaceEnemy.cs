/*
 * A hovering enemy that alternates between a float state and an orb state. In the float state it
 * travels on a random heading and then plays an idle loop. In the orb state it stops, fires one
 * B_GenieOrb toward the player, and then goes back to floating. Update drives both states with the
 * inherited Timer, Frame and SecondTimer counters, and each state transition resets some of them.
 * idleTimer switches the float state between travelling and idling. Draw picks the sheet row from
 * Row and the state number, so a change of state also changes the artwork.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SpaceEnemy : Enemy
    {
    	int state = 0; //0 = float, 1 = orb
    	
        /// <summary>
        /// At -1 the float state is inert: no animation step and no new heading happen until it is
        /// set to 0 or above. Positive values count down milliseconds of travel, and 0 means the
        /// idle loop is playing.
        /// </summary>
        public int idleTimer = -1;
        
        public SpaceEnemy(Vector3 position)
        {
            Name = "SpaceEnemy";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 10);
            Health = 6;

            CollWithEnemies = false;
            AttackTimer = Game1.RandomNumber.Next(2000);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 25);
            DamageOffset = FrameSize.Y * 4;

            // With Game1.USE_TAOS set, only a texture offset is looked up under the name plus
            // ".png". Otherwise the sheet is loaded from Sprites/Enemies/SpaceEnemy.
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (state == 0) //float
            {
            	if (idleTimer != -1)
            	{
	                if (idleTimer == 0)
	                {
	                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
	                    if (Timer > 100)
	                    {
	                        Timer = 0;
	                        Frame++;
	                        // Frames run from 0 to 7 at just over 100 ms each, and every full loop
	                        // bumps SecondTimer. The player-distance check therefore first happens
	                        // after the fourth loop, roughly 3.2 s at TimeDelta 1.
	                        if (Frame > 7)
	                        {
	                            Frame = 0;
	                            SecondTimer++;
	                            if (SecondTimer > 3)
	                            {
	                                if (GetDistanceToPlayer() < 500)
		                            {
		                            	state = 1;
	                                    
	                                    Frame = 0;
	                                    Timer = 0;
	                                    SecondTimer = 0; 
		                            }
		                            else
	                                {
		                                // SecondTimer is not reset here, so when the next travel
		                                // phase ends, the distance check runs again after a single
		                                // loop.
		                                Frame = 0;
		                                idleTimer = 1000;
	                                }
	                            }
	                        }
	                    }                	
	                }
	                else //go at angle for one second, then change angle
	                {
	                    VelocityToZero(.4f);
	                    
	                    if (idleTimer > 0)
	                        idleTimer -= gameTime.ElapsedGameTime.Milliseconds;
	                    if (idleTimer <= 0)
	                    {
	                        idleTimer = 0;
	                        // The subtraction can overshoot below zero, so the value is clamped to
	                        // 0. That hands control to the idle loop branch on the next update.
	                        Velocity = GetNewVelocity(2);
	                    }
	                }
            	}
            }
            else if (state == 1) //orb
            {
                VelocityToZero(.4f);
                
            	Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Both rows use the same 80 ms frame step. They differ only in which frames loop
                // and on which loop count the orb fires.
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    
                    if (Row == 0)
                    {
	                    // Row 0 trace from Frame 0: frames 1 to 5 play, then each overflow sets
	                    // Frame back to 4, so frames 4 and 5 alternate. The orb fires when
	                    // SecondTimer reaches 3, and at 5 the enemy returns to float.
	                    if (Frame > 5)
	                    {
	                    	SecondTimer++;
	                    	Frame = 4;
	                    	
	                    	if (SecondTimer >= 3)
		                    {
		                    	if (SecondTimer == 3)
		                    	{
 			                        Game1.playSoundCue("blank156", Position);
			                        // SecondTimer passes through 3 only once, so this fires once
			                        // per orb state, at speed 7 toward the player.
			                        Game1.Projectiles.Add(new B_GenieOrb(Position, GetVelocityToPlayer(7, 0, 0), 1));
		                    	}
		                    	else if (SecondTimer > 4)
		                    	{
			                        Frame = 0;
			                        state = 0;
			                        // Next(1000, 1500) gives 1000 to 1499 ms of travel before the
			                        // idle loop resumes.
			                        idleTimer = Game1.RandomNumber.Next(1000, 1500);
		                    	}
		                    }
	                    }
                    }
                    else
                    	if (Frame > 4)
	                    {
	                    	// For any other Row the whole 0 to 4 loop repeats; the orb fires on
	                    	// the second loop and the enemy returns to float on the third.
	                    	SecondTimer++;
	                    	Frame = 0;
	                    	
	                    	if (SecondTimer >= 1)
		                    {
		                    	if (SecondTimer == 2)
		                    	{
 			                        Game1.playSoundCue("blank156", Position);
			                        Game1.Projectiles.Add(new B_GenieOrb(Position, GetVelocityToPlayer(7, 0, 0), 1));
		                    	}
		                    	else if (SecondTimer > 2)
		                    	{
			                        Frame = 0;
			                        state = 0;
			                        idleTimer = Game1.RandomNumber.Next(1000, 1500);
		                    	}
		                    }
	                    }                   
                }
            }

            // Zero horizontal velocity keeps the last facing.
            if (Velocity.X > 0)
                Se = SpriteEffects.None;
            else if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;

            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 1000);
        }

        public override void HitSomething()
        {}

        public override void Die()
        {
            Alive = false;
            Game1.playSoundCue("poof");
            // The smoke puff uses the position truncated to whole pixels, lifted by puffOffset on
            // Y.
            Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), 5, 4));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is lifted by its height, drawn at Z minus Y, with Z plus Zdepth as layer
            // depth. The source row adds Row times 64 plus state times 32.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), 
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * 64 + state * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White,
                0f,
                Center,
                Scale,
                Se,
                Position.Z + Zdepth);

            //draw shadow
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 6 * FrameSize.X, TextureOffset.Y + DamageHeight + Row * 64 + FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White * .3f,
                0f,
                Center,
                Scale,
                Se,
                4f + Zdepth);
        }
    }
}
