/*
 * Drives a bouncing slime bubble that drifts diagonally, reflects off solid cells and collision
 * rectangles, and pops in a short burst animation. Frames below 2 mean the bubble is intact;
 * touching the player, any weapon hit or 10 s of life sets Frame to 2, after which Update plays
 * the pop frames, a sound and green particles, then removes it. Movement is resolved one axis at a
 * time: CollisionX and CollisionZ push the bubble out of walls and raise flags that Update uses to
 * flip the matching velocity component. A bubble already inside a wall on its first update is
 * removed without popping.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class SlimeBubble : LevelObject
    {     
        public SlimeBubble(Vector3 position)
        {
            Name = "SlimeBubble";
            Position = position;
            // Next(4) picks one of four diagonal directions with equal chance; 0 keeps (1, 0, 1).
            Velocity = new Vector3(1, 0, 1);
            Size = new Vector3(16f);
            Health = 3;
            Collidable = true;
            Breakable = true;
            
            Frame = 1;

            BounceUp();

            int rand = Game1.RandomNumber.Next(4);
            if (rand == 1) {
                Velocity = new Vector3(-1, 0, 1);
            } else if (rand == 2) {
                Velocity = new Vector3(1, 0, -1);
            } else if (rand == 3) {
                Velocity = new Vector3(-1, 0, -1);
            }


            if (Game1.USE_TAOS) {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            } else {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        public void BounceUp()
        {
            // Grows from scale 1 to 4 over 0.5 s, then pulses between 4 and 4.25 every 0.4 s with
            // no end, because the repeat reflects back and forth.
            Scale = 1f;
            tweener.Tween(this, new { Scale = 4 }, 0.5f).OnComplete(() =>
            {                
                tweener.Tween(this, new { Scale = 4.25f }, 0.4f).Repeat().Reflect();
            });
        }
        public override void onCollision(string xz, Player entity)
        {
            // Only an intact bubble hurts the player, and switching to Frame 2 keeps it from
            // hitting again.
            if (Frame < 2) {
                Game1.player.DamageMe(Position, 1, 2f, true);
                Frame = 2;
            }
        }
        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            // Any weapon type or damage amount pops an intact bubble.
            if (Frame < 2) {
                Frame = 2;
            }
        }
        /// <summary>
        /// Set by the collision passes during one update and cleared at its start, so a bounce
        /// reverses velocity at most once per axis per update.
        /// </summary>
        bool switchx = false;
        bool switchz = false;
        bool firstupdate = true;
        int lifeTimer;
        public override void Update(GameTime gameTime)
        {
            if (Frame < 2) {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                switchx = false;
                switchz = false;
                // X is moved and resolved before Z is moved, so each pass pushes out along only
                // its own axis.
                Position.X += Velocity.X * Game1.TimeDelta;
                CollisionX();
                Position.Z += Velocity.Z * Game1.TimeDelta;
                CollisionZ(); 

                if (switchx) {
                    Velocity.X *= -1;
                }
                if (switchz) {
                    Velocity.Z *= -1;
                }
                // A bubble spawned overlapping a wall is removed on its first update, skipping the
                // pop animation.
                if (firstupdate) {
                    if (switchx || switchz) {
                        Die();
                    }
                }

                // Lifetime is counted in TimeDelta-scaled milliseconds; past 10000 the bubble pops
                // on its own.
                lifeTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (lifeTimer > 10000) {
                    Frame = 2;
                }


                firstupdate = false;
            } else {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Pop frames advance every 60 ms: the sound and particles fire on entering frame
                // 3, and the bubble is removed when Frame passes 4, about 180 ms after popping.
                if (Timer > 60) {
                    Timer = 0;
                    Frame++;
                    if (Frame == 3) {
                        Game1.playSoundCue("blank145", Position);
                        Game1.makeParticleExplosion(Position, new Color(1, 165, 0), 10, 10, 0.25f);
                        Game1.makeParticleExplosion_Circle(Position, new Color(1, 165, 0), 7, 10, 0.25f);
                    }
                    if (Frame > 4) {
                        Die();
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The bubble is drawn 20 pixels above its floor point with layer depth Z + 16 +
            // Zdepth; the intact bubble also gets a 20% black shadow at floor level with fixed
            // scale 3.5 on a fixed layer.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - 20), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 30), Color.White, 0f, new Vector2(16f, 15f), Scale, SpriteEffects.None, Position.Z + 16f + Zdepth);
            if (Frame < 2) {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 30), Color.Black * 0.2f, 0f, new Vector2(16f, 15f), 3.5f, SpriteEffects.None, 5f + Zdepth);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float yy = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) {
                yy = (yy / 64f) * 64f;
            }

            // Draws at the given point, with the layer depth taken from the camera centre and
            // mouse Y.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 30), Color.White, 0f, new Vector2(16f, 15f), Scale, SpriteEffects.None, yy);
        }

        public void Die()
        {
            Alive = false;
        }
        public override void CollisionX()
        {

            int YOffsetTop = 0;
            int XOffset = 0;

            int maxY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // Scans the 3x3 cells around the bubble's cell, clamped to the grid.
            int x = ((int)Position.X / 64) - 1 + XOffset;
            int maxx = ((int)Position.X / 64) + 2 - XOffset;
            int y = ((int)Position.Z / 64) - 1 + YOffsetTop;
            int maxy = ((int)Position.Z / 64) + 2;
            if (x < 0)
                x = 0;
            if (maxx > maxX)
                maxx = maxX;
            if (y < 0)
                y = 0;
            if (maxy > maxY)
                maxy = maxY;

            Rectangle rec;
            Rectangle test = GetRectangle();


            for (int yy = y; yy < maxy; yy++)
            {
                for (int xx = x; xx < maxx; xx++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[yy, xx] > 0)
                    {
                        // Only codes listed in CollisionInts block the bubble, and each counts as
                        // a full 64x64 cell.
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[yy, xx]))
                        {
                            rec = new Rectangle(xx * 64, yy * 64, 64, 64);

                            if (test.Intersects(rec))
                            {
                                // Pushes out to the side of the cell that the bubble's X lies on,
                                // 2 * Size.X = 32 units past the edge: X 250 in column 3 (192 to
                                // 256) becomes 288.
                                if (Position.X > xx * 64 + 32)
                                {
                                    Position.X = (((xx * 64) + 64) + ((int)Size.X * 2));
                                }
                                else
                                {
                                    Position.X = ((xx * 64) - ((int)Size.X * 2));
                                }
                                switchx = true;
                            }
                        }
                    }

                }
            }

            // Rebuilt after the grid pass, which may have moved Position, before the level's
            // Coll_Anims rectangles are tested the same way.
            test = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(test))
                {
                    if (Position.X > r.X + r.Width / 2)
                    {
                        Position.X = (r.Right + this.Size.X * 2);
                    }
                    else
                    {
                        Position.X = (r.X - this.Size.X * 2);
                    }
                    switchx = true;
                }
            }
        }
        /// <summary>
        /// Same scan and push as CollisionX along Z, using Size.Z and the rectangles' Y and Height;
        /// e.g. Z 80 against row 1 (64 to 128) is not past 96, so it becomes 64 - 32 = 32.
        /// </summary>
        public override void CollisionZ()
        {
            int YOffsetTop = 0;
            int XOffset = 0;

            int maxY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int x = ((int)Position.X / 64) - 1 + XOffset;
            int maxx = ((int)Position.X / 64) + 2 - XOffset;
            int y = ((int)Position.Z / 64) - 1 + YOffsetTop;
            int maxy = ((int)Position.Z / 64) + 2;
            if (x < 0)
                x = 0;
            if (maxx > maxX)
                maxx = maxX;
            if (y < 0)
                y = 0;
            if (maxy > maxY)
                maxy = maxY;

            Rectangle rec;
            Rectangle test = GetRectangle();

            for (int yy = y; yy < maxy; yy++)
            {
                for (int xx = x; xx < maxx; xx++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[yy, xx] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[yy, xx]))
                        {
                            rec = new Rectangle(xx * 64, yy * 64, 64, 64);

                            if (test.Intersects(rec))
                            {
                                if (Position.Z > yy * 64 + 32)
                                {
                                    Position.Z = (((yy * 64) + 64) + ((int)Size.Z * 2));
                                }
                                else
                                {
                                    Position.Z = ((yy * 64) - ((int)Size.Z * 2));
                                }
                                switchz = true;
                            }
                        }
                    }

                }
            }

            test = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(test))
                {
                    if (Position.Z > r.Y + r.Height / 2)
                    {
                        Position.Z = (r.Bottom + this.Size.Z * 2);
                    }
                    else
                    {
                        Position.Z = (r.Y - this.Size.Z * 2);
                    }
                    switchz = true;
                }
            }
        }
    }
}
