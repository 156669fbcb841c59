/*
 * Drives a four-health enemy that switches between pauses, slow random walks and bursts of quick
 * direction changes. While the crab is not dazed, AttackTimer advances, and each time it passes
 * attacktimerFPS the crab stops and SecondTimer counts one step. The step number decides whether
 * the crab walks, dashes or resets the pattern. Touching the player damages the player directly,
 * without the base collision handling. Movement then goes through PositionPlusVelocities and
 * BaseUpdate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;


namespace BlossomTales2
{
    public class Crab2 : Enemy
    {
        /// <summary>
        /// Time in ms between steps: 600 normally and 300 during the dash phase.
        /// </summary>
        int attacktimerFPS = 600;
        /// <summary>
        /// Holds the last dash direction. It starts at -1, so the first dash can take any of 0 to
        /// 3.
        /// </summary>
        int direction = -1;

        public Crab2(Vector3 position)
        {

            Name = "Crab2";
            Position = position;
            StartPosition = position;

            Size = new Vector3(14, 15, 8);
            Health = 4;

            DamageOffset = 16; //&& damageheights -------> 16 for frofglog & 48 for crab
            puffOffset = -24; //-8 for froglog & -16 for crab

            AttackTimer = Game1.RandomNumber.Next(800);


            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

        }


        /// <summary>
        /// Near the ground (Y below 2), it calls the player's DamageMe with force 8.
        /// base.PlayerCollision is never called, so the base handling does not run for this enemy.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Position.Y < 2)
                Game1.player.DamageMe(Position, 1, 8f, false); //OR force type directly->let bounciness be ruled by the force

        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);


            if (GrapplePause == 2)
            {
                if (Game1.player.Grappling < 1f)
                {
                    GrapplePause = 0;
                }
            }
            else
            {
                // Animation and the step cycle both advance only while the crab is not dazed; a
                // dazed crab just has its velocity zeroed.
                if (DazedTimer < 1)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 1)
                        {
                            Frame = 0;
                        }
                        if (Velocity == Vector3.Zero)
                        {
                            Frame = 0;
                        }
                    }

                    AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Step trace: steps 1, 3 and 5 stand still for 600 ms. Steps 2 and 4 walk at
                    // speed 3 in a random quarter-turn direction. Steps 6 to 9 dash at speed 4,
                    // each 300 ms after the last. Step 10 stands and restores the 600 ms interval,
                    // and the count starts again at 0.
                    if (AttackTimer > attacktimerFPS)
                    {
                        AttackTimer = 0;
                        SecondTimer++;

                        // Velocity is zeroed on every step, so each walk or dash lasts exactly one
                        // interval.
                        Velocity = Vector3.Zero;
                        if (SecondTimer == 2 || SecondTimer == 4)
                        {
                            float angleToOrigin = Game1.RandomNumber.Next(4) * (float)(Math.PI / 2); // 90 degrees
                            Vector2 velocity2 = AngleToVector(angleToOrigin) * 3f;
                            Velocity = new Vector3(velocity2.X, 0, velocity2.Y);
                        }

                        //Repeated behaviour//
                        if (SecondTimer == 6 || SecondTimer == 7 || SecondTimer == 8 || SecondTimer == 9)
                        {
                            attacktimerFPS = 300; //shorter waiting time

                            int dir = Game1.RandomNumber.Next(4);
                            // The draw is repeated until it differs from the previous dash.
                            // Because direction keeps its value across cycles, no two dashes in a
                            // row share a direction, even from one cycle to the next.
                            while (dir == direction) { dir = Game1.RandomNumber.Next(4); } //basic retry
                            direction = dir;

                            float angleToOrigin = direction * (float)(Math.PI / 2); // 90 degrees
                            Vector2 velocity2 = AngleToVector(angleToOrigin) * 4f;
                            Velocity = new Vector3(velocity2.X, 0, velocity2.Y);
                        }

                        if (SecondTimer == 10)
                        {
                            SecondTimer = 0;
                            attacktimerFPS = 600;
                        }
                    }
                }
                else
                {
                    Velocity = Vector3.Zero;

                }

                PositionPlusVelocities(0.4f);

                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
            }



        }


        public override void Draw(SpriteBatch spriteBatch)
        {



            // Frames are 32 wide and 16 tall with the origin at (16,12). Screen Y is Z minus
            // height, and the depth follows Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - ((int)Position.Y))), new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y + DamageHeight + (Row * 16), 32, 16), Color.White, 0.0f, new Vector2(16, 12), Scale, Se, Position.Z + Zdepth);

        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The layer depth comes from the camera's top edge plus a quarter of the mouse Y, not
            // from the crab's position.
            float ypos = (int)Game1.Camera.Center.Y - (Game1.CameraHeight / 2) + (Input.MousePosition.Y / 4);

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) //also, hold shift to snap to 16
                ypos = (float)Math.Floor(ypos / 16) * 16;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 16), Color.White, 0f, new Vector2(16, 12), Scale, SpriteEffects.None, ypos); //I'm looking for a way to make that z depth thing not get crazy small

        }


    }
}
