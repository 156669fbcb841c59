/*
 * A crow enemy that moves through four string states in Update. In "tree" it is not drawn and
 * waits until the player enters its attack box; it then scatters leaves and switches to "circle" a
 * few updates later. In "circle" it rises to a random height, holds a random horizontal distance
 * from the player and matches the player's Z. It then enters "swoopDown", dives along X toward the
 * player, and climbs back in "swoopUp" to circle again. Timer is shared: it counts updates in
 * "tree" and milliseconds for wing animation in the flying states, so it is zeroed on each state
 * change that needs a fresh count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Crow : Enemy
    {
        string currentState = "tree";
        /// <summary>
        /// Target hover height. Random.Next excludes its upper bound, so this is 155 to 164.
        /// </summary>
        int d_ypos = Game1.RandomNumber.Next(155, 165);//destination
        /// <summary>
        /// Next(200, 200) returns 200, so the first approach distance is fixed. Later distances
        /// come from the reset in swoopDown, which gives 200 to 219.
        /// </summary>
        int d_dist = Game1.RandomNumber.Next(200, 200);
        float d_speed = Game1.RandomFloat(100, 200, 100);
        public Crow(Vector3 position)
            : base()
        {
            Name = "Crow";
            Position = position;
            StartPosition = position;
            // Height is forced to 128 whatever Y was passed in, while StartPosition keeps the
            // original vector.
            Position.Y = 128f;
            Size = new Vector3(12f, 12f, 10f);
            Health = 3;
            CollWithEnemies = false;
            AttackRadius.X = 200;
            AttackRadius.Y = 200;
            // Starts between 0 and 799. Update sets it to 1000 while DamageTimer runs.
            AttackTimer = Game1.RandomNumber.Next(800);//randomise sound timer
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        /// <summary>
        /// Empty override, so contact with other enemies has no effect on the crow.
        /// </summary>
        public override void EnemyCollision(string xz, Enemy enem)
        {
        }

        /// <summary>
        /// Hits only land while the crow is below height 60. A landed hit forces "swoopUp", shifts
        /// the hit source by -8 to 7 on each axis, and scales the force.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (Position.Y < 60)//swoop up
            {
                currentState = "swoopUp";
                base.DamageMe(otherPosition + new Vector3(Game1.RandomNumber.Next(-8, 8), Game1.RandomNumber.Next(-8, 8), Game1.RandomNumber.Next(-8, 8)), 
                    damage, force * Game1.RandomFloat(40, 60, 100));
                // Sends the crow away from the player: if it is right of the player, Velocity.X is
                // positive and it keeps moving right.
                if (Position.X > Game1.player.Position.X)
                {
                    Velocity.X = Game1.RandomFloat(180, 220, 100);
                }
                else Velocity.X = Game1.RandomFloat(180, 220, 100) * -1;
            }
        }
        /// <summary>
        /// Uses a looser height limit (below 100) than DamageMe and passes zero force to the base
        /// call.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (Position.Y < 100)//swoop up
            {
                currentState = "swoopUp";
                base.UnavoidableDamage(otherPosition, damage, 0);
            }
        }
        public override void PlayerCollision(string xz, int damage = 1)
        {
            // Contact counts only when the crow is low. It hurts the player, then calls DamageMe
            // with zero damage, which (since Y < 60) switches to "swoopUp" and pushes the crow
            // away from the player.
            if (Position.Y < 60)
            {
                Game1.player.DamageMe(Position, damage, 8, false);
                DamageMe(Game1.player.Position, 0, 6);
                bounce(4.6f, .1f, 1);
            }
        }
        public override void Update(GameTime gameTime)
        {
            if (currentState == "tree")
            {
                // Timer 0 means still waiting. Any other value means the takeoff countdown has
                // started.
                if (Timer == 0)//wait to attack
                {
                    Frame = 0;
                    // Strict box test: player X within ±AttackRadius.X and player Z within
                    // ±AttackRadius.Y. The Y component of the radius bounds Z.
                    if (Game1.player.Position.X < Position.X + AttackRadius.X && Game1.player.Position.X > Position.X - AttackRadius.X && Game1.player.Position.Z < Position.Z + AttackRadius.Y && Game1.player.Position.Z > Position.Z - AttackRadius.Y)
                    {
                        Game1.playSoundCue("blank038", Position);
                        for (int i = 0; i < 10; i++)//MULTIPLE 
                            Game1.Particles.Add(new P_Leaf2(Position + new Vector3(Game1.RandomNumber.Next(-16, 16), 0, 0), new Vector3(Game1.RandomFloat(-300, 300, 100f), Game1.RandomFloat(200, 400, 100f), Game1.RandomFloat(-100, 100, 100f))));
                        Timer = 1;
                    }
                }
                else
                {
                    // Counts Update calls, not milliseconds. From 1, Timer reaches 11 after ten
                    // more updates, which triggers the switch.
                    Timer += 1;
                    if (Timer > 10)
                    {
                        // Zeroed so circle's millisecond animation timer starts fresh.
                        Timer = 0;
                        currentState = "circle";
                    }
                }
            }
            else if (currentState == "circle")
            {
                //destination
                if (Position.Y < d_ypos)
                {
                    Position.Y += 2;
                }
                //get beside player
                if (Position.X > Game1.player.Position.X)
                {
                    // Moves in d_speed steps toward player X + d_dist on the right side. With
                    // player at 0, crow at 250 and d_dist 200, 250 > 200, so it steps left. If X
                    // equals the player's exactly, neither side branch runs.
                    if (Position.X > Game1.player.Position.X + d_dist)
                    {
                        Position.X -= d_speed;
                    }
                    if (Position.X < Game1.player.Position.X + d_dist)
                    {
                        Position.X += d_speed;
                    }
                }
                if (Position.X < Game1.player.Position.X)
                {
                    if (Position.X > Game1.player.Position.X - d_dist)
                    {
                        Position.X -= d_speed;
                    }
                    if (Position.X < Game1.player.Position.X - d_dist)
                    {
                        Position.X += d_speed;
                    }
                }
                // Z steps toward the player's Z by d_speed each update.
                if (Position.Z > Game1.player.Position.Z)
                {
                    Position.Z -= d_speed;
                }
                if (Position.Z < Game1.player.Position.Z)
                {
                    Position.Z += d_speed;
                }
                // The dive starts only when Z is within 8 of the player and X is within 10 of
                // either hover point (player X ± d_dist).
                if (        //get z
                    Position.Z < Game1.player.Position.Z + 8
                    && Position.Z > Game1.player.Position.Z - 8)
                {   //attack if at x distance
                    if (
                        (Position.X > Game1.player.Position.X - d_dist - 10
                        && Position.X < Game1.player.Position.X - d_dist + 10)
                        || (Position.X > Game1.player.Position.X + d_dist - 10
                        && Position.X < Game1.player.Position.X + d_dist + 10)
                        )
                    {
                        currentState = "swoopDown";
                        Game1.playSoundCue("blank039", Position);
                        //pick a direction
                        if (Game1.player.Position.X > Position.X)
                        {
                            Velocity.X = Game1.RandomFloat(180, 220, 100);
                        }
                        else Velocity.X = Game1.RandomFloat(180, 220, 100) * -1;
                    }
                }

                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // Advances a frame every 40+ ms through frames 0 to 11, with a flap sound at
                // frames 0 and 6.
                if (Timer > 40)
                {
                    Timer = 0;
                    if (Frame == 0 || Frame == 6) Game1.playSoundCue("blank037", Position);
                    Frame++;
                    if (Frame > 11)
                    {
                        Frame = 0;
                    }
                }

            }
            else if (currentState == "swoopDown")
            {
                Frame = 1;
                // The shared movement after the state block adds Velocity.X again, so X advances
                // by twice Velocity.X per update here.
                Position.X += Velocity.X;
                // Closes 5% of the gap to 24 each update. From 160, the first step gives 160 + (24
                // - 160) × 0.05 = 153.2. Y never reaches 24 but drops below 33 once the gap is
                // under 9.
                Position.Y = MathHelper.Lerp(Position.Y, 24, .05f);
                if (Position.Y < 33)
                {
                    currentState = "swoopUp";
                    //reset circle values
                    d_ypos = Game1.RandomNumber.Next(155, 165);
                    // New random targets for the next circle. swoopUp climbs to this fresh d_ypos.
                    d_dist = Game1.RandomNumber.Next(200, 220);
                    d_speed = Game1.RandomFloat(100, 200, 100);
                }
            }
            else if (currentState == "swoopUp")
            {
                Position.X += Velocity.X;
                // Horizontal drift decays by 2% per update.
                Velocity.X *= .98f;
                // Aims 10 above d_ypos so the Lerp passes d_ypos - 2 in finite steps; aiming at
                // d_ypos itself would only approach it.
                Position.Y = MathHelper.Lerp(Position.Y, d_ypos + 10, .05f);
                if (Position.Y > d_ypos - 2)
                {
                    currentState = "circle";
                    Velocity = Vector3.Zero;
                }

                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // Slower 100 ms animation while climbing.
                if (Timer > 100)
                {
                    Timer = 0;
                    if (Frame == 0 || Frame == 6) Game1.playSoundCue("blank037", Position);
                    Frame++;
                    if (Frame > 11)
                    {
                        Frame = 0;
                    }
                }
            }

            //particle death
            if (DamageVelocity.X > 0)
            {
                // Knockback shrinks by 0.25 per update toward zero and is snapped to zero inside
                // ±0.5. Example: 1.0 → 0.75 → 0.5 → 0.25, then snapped to 0.
                DamageVelocity.X -= .25f;
            }
            if (DamageVelocity.X < 0)
            {
                DamageVelocity.X += .25f;
            }
            if (DamageVelocity.Z > 0)
            {
                DamageVelocity.Z -= .25f;
            }
            if (DamageVelocity.Z < 0)
            {
                DamageVelocity.Z += .25f;
            }
            if (DamageVelocity.X > -.5f && DamageVelocity.X < .5f) DamageVelocity.X = 0;
            if (DamageVelocity.Z > -.5f && DamageVelocity.Z < .5f) DamageVelocity.Z = 0;
            Position.X += Velocity.X;
            Position.X += DamageVelocity.X;
            Position.Z += Velocity.Z;
            Position.Z += DamageVelocity.Z;
            // Facing follows the player only while circling; other states keep the last facing.
            if (currentState == "circle")
            {
                if (Game1.player.Position.X > Position.X)
                    Se = SpriteEffects.FlipHorizontally;
                else Se = SpriteEffects.None;
            }
            // DamageHeight selects the sprite row. It is 20 during four 80 ms windows of
            // DamageTimer, which makes the hurt crow blink between rows.
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (DamageTimer > 0 && DamageTimer < 80
                    || DamageTimer > 160 && DamageTimer < 240
                    || DamageTimer > 320 && DamageTimer < 400
                    || DamageTimer > 480 && DamageTimer < 561)
                {
                    DamageHeight = 20;
                }
                AttackTimer = 1000;
            }
            // Health below 1 removes the crow after this update's movement.
            if (Health < 1)
                Die();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn in "tree".
            if (currentState != "tree")
            {
                //sprite
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * 20), TextureOffset.Y + DamageHeight, 20, 20), Color.White, 0f,
                new Vector2(10f, 12f), Scale, Se, Position.Z + Zdepth);

                // Shadow uses the same cell at ground level (Z), 40% black, on a fixed depth of 5
                // + Zdepth.
                spriteBatch.Draw(Sprite,
                    new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (Frame * 20), TextureOffset.Y + DamageHeight, 20, 20), Color.Black * .4f, 0f,
                    new Vector2(10f, 12f), Scale, Se, 5f + Zdepth);
            }
        }
        /// <summary>
        /// Draws frame 0 at scale 4 at a given screen point, with the sprite 128 pixels above its
        /// shadow. Layer depth comes from the mouse's vertical position plus the camera center Y
        /// minus 360.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            //find mouse position
            float smallzdepth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            // With either Control key down, the depth also passes through divide-and-multiply by
            // 64 before the divide-and-multiply by 4.
            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
            {
                smallzdepth = smallzdepth / 64 * 64;
            }
            smallzdepth = smallzdepth / 4 * 4;
            //sprite
            spriteBatch.Draw(Sprite,
            new Vector2((int)position.X, (int)position.Y - 128), new Rectangle(TextureOffset.X, TextureOffset.Y, 20, 20), Color.White, 0f,
            new Vector2(10f, 12f), 4f, SpriteEffects.None, smallzdepth);
            spriteBatch.Draw(Sprite,
                new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 20, 20), Color.Black * .4f, 0f,
                new Vector2(10f, 12f), 4f, SpriteEffects.None, smallzdepth);
        }
    }
}
