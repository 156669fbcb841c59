/*
 * Moves a snake enemy along a steadily turning heading and draws a trailing body from its past
 * positions. Each Update decays knockback, turns the heading, moves along X and then Z with
 * separate collision calls, picks a facing frame, and pushes the new position onto oldPositions.
 * That history is newest first and capped at 56 entries. It feeds both the tail hitbox in Update
 * and the four body segments in Draw, so both rely on exactly one entry being added per update.
 * HitSomething reverses the heading, and HitWait acts as its cooldown.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class RockSnake : Enemy
    {
        /// <summary>
        /// Counts updates until HitSomething may reverse the heading again; it drops by one each
        /// Update.
        /// </summary>
        int HitWait;

        List<Vector3> oldPositions = new List<Vector3>();
        float Rotation = Game1.RandomFloat(-314, 314, 100);
        /// <summary>
        /// Radians added every update, so the snake keeps circling. A full turn takes about 314
        /// updates (2π / 0.02).
        /// </summary>
        float RotationVelocity = 0.02f;
        /// <summary>
        /// Milliseconds until the next hop check. It starts at 0, so the first Update with any
        /// elapsed time already triggers a check.
        /// </summary>
        int wait;

        public RockSnake(Vector3 position)
        {
            Name = "RockSnake";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 8);
            Health = 3;
            Timer = 0;
            Row = 0;

            if (Game1.USE_TAOS == true)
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

            if (HitWait > 0)
                HitWait--;

            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > wait)
            {
                Timer = 0;
                wait = Game1.RandomNumber.Next(1000, 4000);
                if (Position.Y < 4)
                    Velocity.Y = Game1.RandomFloat(100, 200, 100);

            }

            // Knockback decays by 0.25 per update toward zero and is snapped to 0 inside ±0.5.
            // From 3 it goes 2.75, 2.5 … 0.5, then 0.25 snaps to 0, which takes twelve updates.
            if (DamageVelocity.X > 0)
            DamageVelocity.X -= 0.25f;
            if (DamageVelocity.X < 0)
                DamageVelocity.X += 0.25f;
            if (DamageVelocity.Z > 0)
                DamageVelocity.Z -= 0.25f;
            if (DamageVelocity.Z < 0)
                DamageVelocity.Z += 0.25f;



            if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f)
                DamageVelocity.X = 0;
            if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f)
                DamageVelocity.Z = 0;

            Rotation += RotationVelocity;
            
            // Keeps Rotation within ±2π, so the degree conversion below needs only a single wrap.
            if (Rotation > (float)Math.PI * 2)
            {
                Rotation -= (float)Math.PI * 2;
            }

            if (Rotation < -(float)Math.PI * 2)
            {
                Rotation += (float)Math.PI * 2;
            }

            // The per-update step is the heading vector from AngleToVector scaled by 3.
            Vector2 AngleV = AngleToVector(Rotation) * 3;

            // While DamageTimer is 100 or more, only knockback moves the snake. X is moved and
            // resolved before Z, so each axis collides on its own.
            if (DamageTimer < 100)
                Position.X += AngleV.X;
            Position.X += DamageVelocity.X;
            CollisionX();
            if (DamageTimer < 100)
                Position.Z += AngleV.Y;
            Position.Z += DamageVelocity.Z;
            CollisionZ();
            if (Velocity.Y > -4f)
                Velocity.Y -= 0.2f;

            Position.Y += Velocity.Y;

            if (Position.Y < 0)
            {
                Position.Y = 0;
            }

            Position.Y = 0;

            // Wraps degrees into 0 to 360. Example: a Rotation of -1 rad is about -57.3°, and
            // adding 360 gives 302.7, which selects frame 3.
            float RotationDeg = MathHelper.ToDegrees(Rotation);
            if (RotationDeg > 360)
                RotationDeg -= 360;
            if (RotationDeg < 0)
                RotationDeg += 360;

            // The ranges share their edges and later checks win: 45 gives frame 1, 135 gives frame
            // 2, and both 225 and 315 give frame 3.
            if (RotationDeg <= 45 || RotationDeg >= 315)
            {
                Frame = 0;
            }

            if (RotationDeg >= 45 && RotationDeg <= 135)
            {
                Frame = 1;
            }

            if (RotationDeg >= 135 && RotationDeg <= 225)
            {
                Frame = 2;
            }

            if (RotationDeg >= 225 && RotationDeg <= 315)
            {
                Frame = 3;
            }

            // Inserts the newest position first. Removing index 56 keeps at most 56 entries, which
            // is exactly enough for the segment at index 55 in Draw.
            oldPositions.Insert(0, Position);
            if (oldPositions.Count > 56)
                oldPositions.RemoveAt(56);


            // The tail hitbox is centred on the head position from 24 updates ago and spans twice
            // Size in X and Z (28 by 16). Knockback is taken from the current head position.
            if (oldPositions.Count > 24)
            {
                Rectangle tailRect = new Rectangle((int)oldPositions[24].X - (int)Size.X, (int)oldPositions[24].Z - (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);
                Rectangle pRect = Game1.player.GetRectangle();
                if (tailRect.Intersects(pRect))
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
            }

            DamageHeight = 0;

            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // DamageTimer counts down in milliseconds. Inside these windows the source row
                // shifts down 32 pixels, so the sprite alternates roughly every 80 ms while hurt.
                if (
                    (DamageTimer > 0 && DamageTimer < 80) ||
                    (DamageTimer > 160 && DamageTimer < 240) ||
                    (DamageTimer > 320 && DamageTimer < 400) ||
                    (DamageTimer > 480 && DamageTimer < 561))
                    DamageHeight = 32;
            }


            if (Health < 1)
                Die();
        }
        public override void Die()
        {
            base.Die();

        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is Z minus height, layer depth is Z, and Frame picks the head's 16-pixel
            // column.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + DamageHeight, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, Se, Position.Z);

            // Body segments sit at history indices 15, 30, 45 and 55. Each takes the next column
            // of the row 16 pixels below the head, and each Count check guarantees its index
            // exists. Each depth is that entry's own Z minus 0.01 to 0.04.
            float range = 15;
            if (oldPositions.Count > range)
            {

                spriteBatch.Draw(Sprite, new Vector2((int)oldPositions[(int)range].X, (int)oldPositions[(int)range].Z - (int)oldPositions[(int)range].Y),
                    new Rectangle(TextureOffset.X, TextureOffset.Y + DamageHeight + 16, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, Se, oldPositions[(int)range].Z - 0.01f);
            }

            if (oldPositions.Count > range * 2)
            {

                spriteBatch.Draw(Sprite, new Vector2((int)oldPositions[(int)(range * 2)].X, (int)oldPositions[(int)(range * 2)].Z - (int)oldPositions[(int)(range * 2)].Y),
                    new Rectangle(TextureOffset.X + 16, TextureOffset.Y + DamageHeight + 16, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, Se, oldPositions[(int)(range * 2)].Z - 0.02f);
            }

            if (oldPositions.Count > range * 3)
            {

                spriteBatch.Draw(Sprite, new Vector2((int)oldPositions[(int)(range * 3)].X, (int)oldPositions[(int)(range * 3)].Z - (int)oldPositions[(int)(range * 3)].Y),
                    new Rectangle(TextureOffset.X + 32, TextureOffset.Y + DamageHeight + 16, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, Se, oldPositions[(int)(range * 3)].Z - 0.03f);
            }

            if (oldPositions.Count > range * 4 - 5)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)oldPositions[(int)(range * 4) - 5].X, (int)oldPositions[(int)(range * 4) - 5].Z - (int)oldPositions[(int)(range * 4) - 5].Y),
                    new Rectangle(TextureOffset.X + 48, TextureOffset.Y + DamageHeight + 16, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, Se, oldPositions[(int)(range * 4) - 5].Z - 0.04f);
            }
        }


        /// <summary>
        /// Draws one preview frame at a given screen position. Its depth comes from the camera
        /// centre and mouse Y, not from a world position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float Depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;


            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
                Depth = Depth / 64 * 64;
            Depth = Depth / 4 * 4;


            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X + 32, TextureOffset.Y, 16, 16), Color.White, 0, new Vector2(8, 12), Scale, SpriteEffects.None, Depth);

        }
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {


            Game1.playSoundCue("blank062", Position);

            base.DamageMe(otherPosition, damage, force);

        }

        /// <summary>
        /// Reverses the heading by π, adding or subtracting by sign so Rotation stays within ±2π;
        /// for example, 1.0 becomes about -2.14. Setting HitWait to 10 stops repeated contacts from
        /// flipping it straight back.
        /// </summary>
        public override void HitSomething()
        {

            if (HitWait < 1)
            {
                bounce(5f, 0.12f, 1);
                HitWait = 10;
                Game1.playSoundCue("blank062", Position);
                if (Rotation > 0)
                {
                    Rotation -= (float)Math.PI;
                }
                else
                {
                    Rotation += (float)Math.PI;
                }
            }

        }
    }
}
