/*
 * Runs a drifting enemy with a two-state cycle. In state 0 it swims at speed 2 and counts
 * AttackTimer. At 1500 it switches to state 1, which plays a wind-up animation, fires four
 * diagonal orbs at 1400 and goes back to drifting at 1600 with a new heading. Enemy collisions are
 * off, and the collision list holds only 25. Its contact and hit handlers are empty overrides.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;


namespace BlossomTales2
{
    public class Jellyfish : Enemy
    {

        /// <summary>
        /// 0 means drifting and 1 means attacking.
        /// </summary>
        int state;

        public Jellyfish(Vector3 position)
        {

            Name = "Jellyfish"; 
            Position = position;
            StartPosition = position;

            Size = new Vector3(14, 16, 10);
            Health = 6;
            CollWithEnemies = false;

            //custom line
            float angleToOrigin = Game1.RandomFloat(-314, 314, 100);
            // The starting heading is a random angle from RandomFloat, moved at speed 2.
            Vector2 velocity2 = AngleToVector(angleToOrigin) * 2f;
            Velocity = new Vector3(velocity2.X, 0, velocity2.Y);

            // A random 0 to 1999 ms desynchronizes jellyfish. A value above 1500 makes the first
            // update start an attack at once.
            AttackTimer = Game1.RandomNumber.Next(2000);
            FrameSize = new Point(32, 28);
            Center = new Vector2(16, 19);

            DamageOffset = FrameSize.Y; //&& damageheights -------> 16 for frofglog & 48 for crab
            puffOffset = 28; //-8 for froglog & -16 for crab

            //Exception
            CollisionInts = new int[] { 25 };


            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


            if (state == 0)
            {

                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                    }
                }

                AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // The jellyfish stops at 1400 and attacks at 1500, so it holds still for about 100
                // ms first.
                if (AttackTimer > 1400)
                {
                    Velocity = Vector3.Zero;
                }
                if (AttackTimer > 1500)
                {
                    Frame = 4;
                    Timer = 0;
                    state = 1;

                    // Plays the charge sound 0.75 s into the attack through the tweener.
                    tweener.Timer(0.75f, 0).OnComplete(() =>
                    Game1.playSoundCue("charge_up", Position)
                    );

                    AttackTimer = 0;
                }
            }
            else if (state == 1)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    // Frames 4 to 7 play once as a wind-up, then 8 to 13 loop.
                    if (Frame > 13)
                    {
                        Frame = 8;
                    }
                }

                // The orbs fire only on the update that crosses 1400; after that the else branch
                // keeps counting without firing again.
                if (AttackTimer < 1400)
                {
                    AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (AttackTimer >= 1400)
                    {
                        // Four orbs move out diagonally at ±4 on X and Z.
                        Game1.Projectiles.Add(new Orb(Position, new Vector3(4, 0, -4), 2, false));
                        Game1.Projectiles.Add(new Orb(Position, new Vector3(4, 0, 4), 2, false));
                        Game1.Projectiles.Add(new Orb(Position, new Vector3(-4, 0, -4), 2, false));
                        Game1.Projectiles.Add(new Orb(Position, new Vector3(-4, 0, 4), 2, false));

                    }
                }
                else
                {
                    AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
                // About 200 ms after firing, the jellyfish returns to drifting.
                if (AttackTimer > 1600)
                {
                    AttackTimer = 0;

                    state = 0;
                    Timer = 0;
                    Frame = 0;

                    //dirmod
                    float angleToOrigin = Game1.RandomFloat(-314, 314, 100);
                    // If it has drifted more than 350 units from its start, it heads back toward
                    // StartPosition instead of taking a random angle.
                    if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > 350)
                    {
                        angleToOrigin = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
                    }
                    Vector2 velocity2 = AngleToVector(angleToOrigin) * 2f;
                    Velocity = new Vector3(velocity2.X, 0, velocity2.Y);
                }
            }


            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 1000);

        }


        /// <summary>
        /// Empty override, so hitting something triggers no base reaction.
        /// </summary>
        public override void HitSomething()
        {

        }


        /// <summary>
        /// Empty override, so contact with the player triggers no base reaction.
        /// </summary>
        public override void CollisionPlayer()
        {

        }


        public override void Die()
        {
            Alive = false;
            Game1.playSoundCue("poof");

            // The smoke puff is placed at Y plus puffOffset, which is 28 here.
            Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, ((int)Position.Y + puffOffset), (int)Position.Z), (float)4, (float)4, false));

        }



        public override void Draw(SpriteBatch spriteBatch)
        {

            // Body frames are FrameSize (32×28) at depth Z + 32 + Zdepth. The shadow frame at
            // column offset 448 is drawn next at 30% opacity with a fixed depth of 5 + Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - ((int)Position.Y))), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + 32 + Zdepth);

            //Shadow
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - ((int)Position.Y))), new Rectangle(TextureOffset.X + 448, TextureOffset.Y, 32, 32), Color.White * 0.3f, 0.0f, new Vector2(16, 10), Scale, Se, 5 + Zdepth);

        }



    }

}
