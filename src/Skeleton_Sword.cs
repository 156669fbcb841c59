/*
 * A sword skeleton that walks in one of four axis directions for about a second at a time and
 * dashes when the player lines up with it. Frames 0 and 1 are the walk; Frame 3 is the dash, which
 * moves it into the second branch of Update until a new walk starts. AttackTimer serves as both
 * the walk-segment clock and the delay before a dash can trigger. PlayerCollision knocks it back
 * and forces a new direction. Draw adds a faint shadow, plus trailing copies during a dash.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Skeleton_Sword : Enemy
    {
        public Skeleton_Sword(Vector3 position)
        {
            Name = "Skeleton_Sword";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 10);
            Health = 3;
            DamageOffset = 96;
            Center = new Vector2(16, 22);
            AttackTimer = Game1.RandomNumber.Next(800);
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        /// <summary>
        /// This only acts near the ground (Y below 2). It sets a DamageVelocity of 6 pointing away
        /// from the player and stops its own motion. Setting AttackTimer to 1200 means the next
        /// Update passes 1000 at once and picks a fresh direction, in either branch.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Position.Y < 2)
            {
                float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                Vector2 v = AngleToVector(angle) * 6;
                DamageVelocity = new Vector3(v.X, 0, v.Y);
                AttackTimer = 1200;
                Velocity = Vector3.Zero;
                base.PlayerCollision(xz, damage);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Frame < 2)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 200)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1) Frame = 0;
                }
                AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Motion stops past 900 and a new direction is rolled past 1000, which leaves a
                // pause of about 100 ms between walk segments.
                if (AttackTimer > 900) Velocity = Vector3.Zero;
                if (AttackTimer > 1000)
                {
                    AttackTimer = 0;
                    Se = SpriteEffects.None;
                    int dir = Game1.RandomNumber.Next(4);
                    // Row 0 faces -Z, Row 2 faces +Z, and Row 1 is the side view, flipped for dir
                    // 3. This matches the dash code below.
                    if (dir == 0) Row = 0;
                    else if (dir == 1) Row = 1;
                    else if (dir == 2) Row = 2;
                    else if (dir == 3) { Row = 1; Se = SpriteEffects.FlipHorizontally; }
                    float a = dir * (float)(Math.PI * .5f);
                    Vector2 v = AngleToVector(a) * 3;
                    Velocity = new Vector3(v.X, 0, v.Y);
                }
                if (Velocity == Vector3.Zero) Frame = 0;
                // A dash needs at least 500 ms into the current segment and the player within 300.
                // The X-band check runs first and the Z-band check second, so if the player is
                // within 48 on both axes the sideways dash wins.
                if (AttackTimer > 500 && DistanceTo(Game1.player.Position) < 300)
                {
                    if (Game1.player.Position.X > Position.X - 48 && Game1.player.Position.X < Position.X + 48)
                    {
                        if (Game1.player.Position.Z > Position.Z) { Row = 2; Frame = 3; Velocity = new Vector3(0, 0, 5); }
                        else { Row = 0; Frame = 3; Velocity = new Vector3(0, 0, -5); }
                    }
                    if (Game1.player.Position.Z > Position.Z - 48 && Game1.player.Position.Z < Position.Z + 48)
                    {
                        if (Game1.player.Position.X > Position.X) { Row = 1; Se = SpriteEffects.None; Frame = 3; Velocity = new Vector3(5, 0, 0); }
                        else { Row = 1; Se = SpriteEffects.FlipHorizontally; Frame = 3; Velocity = new Vector3(-5, 0, 0); }
                    }
                    if (Frame == 3)
                    {
                        // Resetting AttackTimer here starts the dash clock used in the else
                        // branch.
                        Game1.playSoundCue("blank144", Position);
                        AttackTimer = 0;
                    }
                }
            }
            else
            {
                // The dash lasts until AttackTimer passes 900, or ends sooner if Velocity has
                // become zero. It then returns to a random walk on Frame 0.
                AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (AttackTimer > 900)
                {
                    Velocity = Vector3.Zero;
                    Frame = 2;
                }
                if (AttackTimer > 1000 || Velocity == Vector3.Zero)
                {
                    AttackTimer = 0;
                    Se = SpriteEffects.None;
                    int dir = Game1.RandomNumber.Next(4);
                    if (dir == 0) Row = 0;
                    else if (dir == 1) Row = 1;
                    else if (dir == 2) Row = 2;
                    else if (dir == 3) { Row = 1; Se = SpriteEffects.FlipHorizontally; }
                    float a = dir * (float)(Math.PI * .5f);
                    Vector2 v = AngleToVector(a) * 3;
                    Velocity = new Vector3(v.X, 0, v.Y);
                    Frame = 0;
                    Timer = 0;
                }
            }

            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rows are stacked 32 pixels apart. The second draw takes the column at X+128 as a 30%
            // shadow at depth 5 + Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row *32, 32, 32), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 128, TextureOffset.Y + DamageHeight, 32, 32), Color.White * .3f, 0, Center, Scale, Se, 5+Zdepth);
            if (Frame == 3)
            {
                // Three trailing copies are offset back along the integer velocity by 3, 6 and 9
                // times its value, fading from 0.7 to 0.1. For a dash at speed 5 the offsets are
                // 15, 30 and 45 pixels.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y) + new Vector2((int)Velocity.X, (int)Velocity.Z) * -3, new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White * .7f, 0, Center, Scale, Se, Position.Z - .1f);
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y) + new Vector2((int)Velocity.X, (int)Velocity.Z) * -6, new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White * .4f, 0, Center, Scale, Se, Position.Z - .2f);
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y) + new Vector2((int)Velocity.X, (int)Velocity.Z) * -9, new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White * .1f, 0, Center, Scale, Se, Position.Z - .3f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The depth comes from the camera's top edge plus a quarter of the mouse Y. The source
            // is always the first frame of row 0.
            float Z = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl)) Z = Z / 16 * 16;
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0, Center, Scale, SpriteEffects.None, Z);
        }
    }
}
