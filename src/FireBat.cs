/*
 * A flying fire enemy that hovers at a fixed height, switches between random wandering and lunging
 * at the player, and trails fire particles on every update. Update runs two timers: a wander
 * countdown measured in updates and a frame timer measured in milliseconds. The wander velocity,
 * the chase velocity drawn on each flap and the knockback are summed, clamped to 4 units per axis,
 * and applied to Z before X, with a collision check after each. DamageMe triples the knockback, a
 * hit blinks by shifting the sprite row, and Die releases a burst of light, dust and fire.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class FireBat : Enemy
    {
        /// <summary>
        /// Wander velocity in the ground plane: X drives Position.X and Y drives Position.Z. It
        /// stays zero until the first countdown expires.
        /// </summary>
        private Vector2 randomMoveVelocity = new Vector2(0, 0);
        /// <summary>
        /// Counts updates, not milliseconds; starting at 60, the first wander pick comes after 60
        /// updates.
        /// </summary>
        private int randomMoveTimer = 60;

        public FireBat(Vector3 position)
        {
            Name = "FireBat";
            Position = position;
            // The height is forced to 32 whatever the spawn value, while StartPosition still gets
            // the unmodified argument, since Vector3 is a struct copied on assignment.
            Position.Y = 32;
            StartPosition = position;
            Size = new Vector3(14, 16, 6);
            Health = 1;
            CollisionInts = new int[] { 1, 19, 21, 22, 25, 31, 37 };

            // With packed textures on, the source offset is looked up by file name; otherwise the
            // sprite is loaded on its own.
            if (Game1.USE_TAOS) { this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (randomMoveTimer > 0)
            {
                randomMoveTimer--;
                if (randomMoveTimer < 1)
                {
                    // Each component is an integer from -40 to 39 divided by 10, so wander speed
                    // per axis is -4.0 to 3.9 in 0.1 steps; the countdown refills to 60 to 89
                    // updates.
                    randomMoveVelocity = new Vector2(Game1.RandomNumber.Next(-40, 40) / 10f, Game1.RandomNumber.Next(-40, 40) / 10f);
                    randomMoveTimer = Game1.RandomNumber.Next(60, 90);
                }
            }

            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // Frame toggles between 0 and 1 whenever more than 100 ms have built up.
            if (Timer > 100)
            {
                Timer = 0;
                Frame++;
                if (Frame > 1) { Frame = 0; }
                // Each time the wings reach frame 1, a fresh chase speed of 1.5 to 3.4 per axis is
                // drawn, signed toward the player's current X and Z.
                if (Frame == 1)
                {
                    if (Game1.player.Position.Z > Position.Z) { Velocity.Z = Game1.RandomNumber.Next(15, 35) / 10f; }
                    else { Velocity.Z = -(float)Game1.RandomNumber.Next(15, 35) / 10f; }
                    if (Game1.player.Position.X > Position.X) { Velocity.X = Game1.RandomNumber.Next(15, 35) / 10f; }
                    else { Velocity.X = -(float)Game1.RandomNumber.Next(15, 35) / 10f; }
                }
            }

            // One fire particle per update, scattered up to 40 units sideways and 16 to 31 units
            // above the bat's position.
            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-40, 40), Game1.RandomNumber.Next(16, 32), Game1.RandomNumber.Next(-2, 4)),
                new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));

            // The chase X speed bleeds off by 0.01 per update between flaps.
            if (this.Velocity.X > 0) { this.Velocity.X -= 0.01f; }
            else if (this.Velocity.X < 0) { this.Velocity.X += 0.01f; }

            // Knockback slows by 0.25 per update and snaps to zero once inside ±0.5, so it settles
            // instead of flipping sign.
            if (this.DamageVelocity.X > 0) { this.DamageVelocity.X -= 0.25f; }
            if (this.DamageVelocity.X < 0) { this.DamageVelocity.X += 0.25f; }
            if (this.DamageVelocity.Z > 0) { this.DamageVelocity.Z -= 0.25f; }
            if (this.DamageVelocity.Z < 0) { this.DamageVelocity.Z += 0.25f; }

            if (this.DamageVelocity.Z > -0.5f && this.DamageVelocity.Z < 0.5f) { this.DamageVelocity.Z = 0; }
            if (this.DamageVelocity.X > -0.5f && this.DamageVelocity.X < 0.5f) { this.DamageVelocity.X = 0; }
            
            float zMovement = 0;
            // In the first half of each wander interval (countdown above 30) wander leads and the
            // chase is halved; in the last 30 updates the bat only chases.
            if (randomMoveTimer > 30)
            {
                zMovement += randomMoveVelocity.Y;
                zMovement += (Velocity.Z / 2);
            }
            else { zMovement += Velocity.Z; }
            zMovement += DamageVelocity.Z;
            // Worked case: a wander of 3.0 plus half of a 3.0 chase gives 4.5, which the clamp
            // cuts to 4, so knockback included no axis moves more than 4 units per update.
            if (zMovement > 4) { zMovement = 4; }
            if (zMovement < -4) { zMovement = -4; }
            Position.Z += zMovement;
            // Z is moved and resolved before X is applied, so each collision check sees
            // displacement on one axis only.
            CollisionZ();
            
            float xMovement = 0;
            if (randomMoveTimer > 30)
            {
                xMovement += randomMoveVelocity.X;
                xMovement += (Velocity.X / 2);
            }
            else { xMovement += Velocity.X; }
            xMovement += DamageVelocity.X;
            if (xMovement > 4) { xMovement = 4; }
            if (xMovement < -4) { xMovement = -4; }
            Position.X += xMovement;
            CollisionX();

            DamageHeight = 0;
            // DamageTimer counts down in milliseconds; inside the windows (0,80), (160,240),
            // (320,400) and (480,561), DamageHeight moves the source rectangle 13 pixels down,
            // giving a blink.
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561)) { DamageHeight = 13; }
                AttackTimer = 1000;
            }
            if (Health < 1) { Die(); }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is Z minus height, so the 32-unit hover lifts the sprite; frames sit 32
            // pixels apart in an 18-pixel strip, and depth follows Z plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight, 32, 18), Color.White, 0, new Vector2(16, 12), Scale, Se, Position.Z + Zdepth);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Glow pass at ground position with height ignored, taken from the row 18 pixels below
            // the sprite, at 30% opacity, 0.5 smaller and at depth 0.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + 18, 32, 18), Color.White * 0.3f, 0, new Vector2(16, 5), Scale - 0.5f, Se, 0);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Layer depth comes from the mouse's world Y: camera center Y minus 360 plus mouse Y.
            // Example: center 500 and mouse 130 give 270, which the 4-unit step turns into 268, or
            // the 64-unit step into 256 when Shift is held.
            float mouse = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { mouse = ((int)mouse / 64) * 64; }
            mouse = ((int)mouse / 4) * 4;

            // Drawn 32 pixels higher to match the hover height, using the first frame only.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y - 32), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 18), Color.White, 0, new Vector2(16, 12),
                Scale, SpriteEffects.None, mouse);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            bounce(5, 0.12f, 1);
            // The incoming force is tripled before the base damage logic runs.
            base.DamageMe(otherPosition, damage, force * 3);
        }

        public override void Die()
        {
            // A light orb scaled by 8 to 11 is added 32 units up, at the hover height.
            LightOrb check = new LightOrb(this.Position + new Vector3(0, 32, 0)); check.scaleThis(Game1.RandomNumber.Next(8, 12), 0.5f, true); Game1.Particles.Add(check);

            this.Alive = false;
            // 20 dust particles in a red-orange tint, spread ±20 on X and 2 to 7 units ahead on Z,
            // each sized 1 or 2 on X and Z.
            for (int i = 0; i < 20; i++)
            {
                // Dust
                float x = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20); 
                float z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                int Dim = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_Dust(new Vector3(x, Game1.RandomNumber.Next(20, 40), z), new Vector3(Game1.RandomFloat(-200, 200, 100),
                       Game1.RandomFloat(0, 600, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(Dim, 0, Dim), new Color(255, 20, 3), 1, 0));
            }

            // Each pass adds four fire particles, so death releases 80, reaching higher (16 to 47)
            // than the per-update trail.
            for (int i = 0; i < 20; i++)
            {
                // Fire
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                          new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                          new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                          new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)),
                          new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
            }
        }
    }
}
