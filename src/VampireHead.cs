/*
 * A flying head held at height 32 that flaps a two-frame loop, with a sound on every wrap. After a
 * short random start delay it lunges toward the player in bursts, picking a new velocity every 500
 * to 999 ms. While DamageTimer is 1 or more it neither animates nor steers, but
 * PositionPlusVelocities still runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class VampireHead : Enemy
    {
        Vector2 randomMoveVelocity = new Vector2(0, 0);
        int randomMoveTimer = 60;
        public float rotation = 90;
        float desiredRotation = 90;
        float velocityPower = 3;
        float rotationPower = 1.3f;
        /// <summary>
        /// Start delay counted in updates rather than milliseconds, from 0 to 19, so heads spawned
        /// together begin steering at different times.
        /// </summary>
        int waitTimer = Game1.RandomNumber.Next(20);
        
        public VampireHead(Vector3 position, float rot = 90)
        {
            Name = "VampireHead";
            Position = position;
            // Height is forced to 32 before StartPosition is copied, so the start point also sits
            // at 32.
            Position.Y = 32;
            StartPosition = Position;
            Size = new Vector3(14, 16, 6);
            Health = 2;
            DamageOffset = 1 * 17;
            CollisionInts = new int[0];
            rotation = rot;
            desiredRotation = rot;
            
        	if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }
        
		public override void Update (GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            
        	if (DamageTimer < 1)
            {
        		Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    // The sound plays each time the loop wraps from frame 1 to 0, about every 200
                    // ms.
                    if (Frame > 1)
                    {
                        Game1.playSoundCue("blank175", Position);
                        Frame = 0;
                    }
                }
			    
        		waitTimer --;
        		if (waitTimer < 1)
        		{
            		// Once waitTimer runs out it keeps dropping on every update, so this branch
            		// runs every time afterwards.
            		if (SecondTimer > 0) SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            		
            		if (SecondTimer < 1)
            		{
                		Velocity = GetVelocityToPlayer(Game1.RandomFloat(20, 40, 10), 0, 0);
                		SecondTimer = Game1.RandomNumber.Next(500, 1000);
                		
                		// Next(10) above 7 means 8 or 9, so two times in ten the aimed velocity is
                		// replaced by a random one for that burst.
                		if (Game1.RandomNumber.Next(10) > 7)           			
                    		Velocity = GetRandomVelocity(1, 3, 0, 0);
            		}
        		}
            }
        		
            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }
        
        public override void Draw (SpriteBatch spriteBatch)
        {            
            
            // Frames are 24 by 17 pixels. Columns 0 and 1 hold the flap, and column 2 holds the
            // shadow drawn at ground Z with 30% opacity.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), 
                new Rectangle(TextureOffset.X + Frame * 24, TextureOffset.Y + DamageHeight, 24, 17),
                Color.White,
                0f,
                new Vector2(12, 12),
                Scale,
                Se,
                Position.Z + Zdepth);
            
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 2 * 24, TextureOffset.Y + DamageHeight, 24, 17),
                Color.White * .3f,
                0f,
                new Vector2(12, 12),
                Scale,
                Se,
                5 + Zdepth);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {           
            base.DamageMe(otherPosition, damage, force);
        }

        public override void Die()
        {
            // The Alive check makes repeated Die calls add the sound and smoke only once.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, puffScale));
            }
        }
    }
}
