/*
 * A hopping skull that waits until it sits wholly inside a box around the player, then leaps at
 * the player and plays a twelve-frame hop before waiting again. Frame 0 is the idle state, and
 * Frame 1 with Timer 0 marks the take-off. Friction, knockback decay and gravity then move it
 * along X, Z and Y in that order. Enemy-to-enemy collision is skipped while it is high up, and a
 * ground shadow is drawn beneath it.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class FireSkull : Enemy
    {
        public FireSkull(Vector3 position)
        {
            Name = "FireSkull";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 6);
            Health = 1;

            AttackTimer = Game1.RandomNumber.Next(500, 1500);

            if (Game1.USE_TAOS) { this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void EnemyCollision(string xz, Enemy enem)
        {
            // Collisions with other enemies apply only below a height of 48, so above that it
            // passes over them.
            if (Position.Y < 48) { base.EnemyCollision(xz, enem); }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (Frame == 0)
            {
                // Rectangle.Contains needs the skull's whole rectangle inside the box of twice
                // AttackRadius centred on the player; an overlap is not enough.
                Rectangle aRect = new Rectangle((int)Game1.player.Position.X - AttackRadius.X, (int)Game1.player.Position.Z - AttackRadius.Y, AttackRadius.X * 2, AttackRadius.Y * 2);
                Rectangle anotherRect = GetRectangle();
                if (aRect.Contains(anotherRect)) { Frame = 1; Game1.playSoundCue("hop_11", this.Position); }
            }
            else
            {
                // Take-off comes on the first update after Frame becomes 1, while Timer is still
                // 0: horizontal speed 6 toward the player and upward speed 5.
                if (Frame == 1 && Timer == 0) // Start jump
                {
                    float rotation = GetRotationToPlayer();
                    Vector2 newVelocity = AngleToVector(rotation) * 6f;
                    Velocity = new Vector3(newVelocity.X, 5, newVelocity.Y);
                }
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // Frames advance every 70+ ms; frame 8 plays the landing sound, and after frame 11
                // the skull returns to idle and checks the box again.
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 8) { Game1.playSoundCue("land"); }
                    if (Frame > 11) {Frame = 0; }
                }
            }

            // Horizontal speed decays by 0.1 per update and snaps to zero inside ±0.5.
            if (this.Velocity.Z > 0) { this.Velocity.Z -= 0.1f; }
            if (this.Velocity.Z < 0) { this.Velocity.Z += 0.1f; }
            if (this.Velocity.X > 0) { this.Velocity.X -= 0.1f; }
            if (this.Velocity.X < 0) { this.Velocity.X += 0.1f; }
            if (this.Velocity.Z > -0.5f && this.Velocity.Z < 0.5f) { this.Velocity.Z = 0; }
            if (this.Velocity.X > -0.5f && this.Velocity.X < 0.5f) { this.Velocity.X = 0; }

            if (this.DamageVelocity.X > 0) { this.DamageVelocity.X -= 0.25f; }
            if (this.DamageVelocity.X < 0) { this.DamageVelocity.X += 0.25f; }
            if (this.DamageVelocity.Z > 0) { this.DamageVelocity.Z -= 0.25f; }
            if (this.DamageVelocity.Z < 0) { this.DamageVelocity.Z += 0.25f; }
            if (this.DamageVelocity.Z > -0.5f && this.DamageVelocity.Z < 0.5f) { this.DamageVelocity.Z = 0; }
            if (this.DamageVelocity.X > -0.5f && this.DamageVelocity.X < 0.5f) { this.DamageVelocity.X = 0; }


            Position.X += Velocity.X;
            Position.X += DamageVelocity.X;
            CollisionX();

            Position.Z += Velocity.Z;
            Position.Z += DamageVelocity.Z;
            CollisionZ();

            // Worked case from the ground with Velocity.Y 5: gravity is applied before the move,
            // so height rises by 4.5, 4.0 and so on down to 0.5, peaking at 22.5. It then falls
            // until it drops below 0, where the whole Velocity is cleared and the hop's horizontal
            // motion stops.
            if (this.Velocity.Y > -16f) { this.Velocity.Y -= 0.5f; }
            Position.Y += Velocity.Y;
            Position.Y += DamageVelocity.Y;
            if (Position.Y < 0) { Position.Y = 0; Velocity = Vector3.Zero; DamageVelocity.Y = 0; }
            

            // Here the sprite flips for positive X speed.
            if (Velocity.X > 0) { Se = SpriteEffects.FlipHorizontally; }
            else if (Velocity.X < 0) { Se = SpriteEffects.None; }

            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // The blink uses the row 28 pixels down, in the same four windows.
                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561)) { DamageHeight = 28; }
                AttackTimer = 1000;
            }
            if (Health < 1) { Die(); }
        }

        public override void Die()
        {
            // Each call marks the skull dead and adds a smoke puff scaled by 2 to 4.
            Alive = false;

            Particle anewP = new SmokePuff(this.Position, 4, 4, false);
            anewP.scaleThis(Game1.RandomNumber.Next(2, 5), 0.8f, false); Game1.Particles.Add(anewP);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 15 pixels wide and 35 tall, anchored at (7,28) near the feet.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 15, TextureOffset.Y + DamageHeight, 15, 35),
                Color.White, 0, new Vector2(7, 28), Scale, Se, Position.Z + Zdepth);
            // The shadow comes from the shared tileset at ground position with height ignored, at
            // 40% opacity and a depth 1.1 below the skull's.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(786, 74, 12, 5),
                Color.White * 0.4f, 0, new Vector2(6, 2), Scale, Se, Position.Z + Zdepth - 1.1f);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Preview depth comes from the mouse's world Y, snapped to 64 with Shift held and
            // always to 4.
            float mouse = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { mouse = ((int)mouse / 64) * 64; }
            mouse = ((int)mouse / 4) * 4;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 15, 35),
                Color.White, 0, new Vector2(7, 28), Scale, SpriteEffects.None, mouse);
        }
    }
}
