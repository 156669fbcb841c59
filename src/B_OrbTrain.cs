/*
 * Moves a tinted orb across the X/Z plane and bounces it off solid tiles and collision rectangles.
 * Each Update moves X and resolves X hits, then moves Z and resolves Z hits, so each axis is
 * pushed out of walls and flagged apart. Each flagged axis has its velocity negated, adds a bounce
 * and sprays dust. After more than three bounces the orb dies. Touching the player damages them
 * and ends the orb. Die shows its burst only when showDie is set.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class B_OrbTrain : Projectile
    {
        /// <summary>
        /// Set by CollisionX and CollisionZ, and cleared at the start of each tick, to mark which
        /// axis hit something.
        /// </summary>
        bool switchx;
        bool switchz;
        /// <summary>
        /// A corner hit flags both axes and adds 2 in one tick.
        /// </summary>
        int switchCount = 0;
        Color colour = Color.White;
        int ignoreCollision = 5;
        List<Vector2> oldPositions = new List<Vector2>();
        /// <summary>
        /// Whether Die spawns its light, sound and burst.
        /// </summary>
        bool showDie = true;
        public B_OrbTrain(
            Vector3 position,
            Vector3 velocity,
            int row = 0,
            bool showdie = true)
        {
            this.Size = new Point(8, 8);
            // Height is fixed at 20 whatever was passed.
            position.Y = 20;
            this.Position = position;
            this.Velocity = velocity;
            this.Row = row;
            this.Scale = 3;

            // Scale pulses between 3 and 3.5 every quarter second.
            tweener.Tween(this, new
            {
                Scale = 3.5f
            }, 0.25f, 0f).Reflect().Repeat(-1);
            showDie = showdie;
            Game1.makeLightOrb(this.Position, 10, 0.25f, 0, 0);
            Game1.playSoundCue("blank156");
            // Rows 0 to 3 get their own tint; any other row keeps white dust while still drawing
            // that sheet row.
            if (row == 0)
            {
                colour = new Color(255, 125, 0);
            }
            else if (row == 1)
            {
                colour = new Color(255, 000, 219);
            }
            else if (row == 2)
            {
                colour = new Color(049, 167, 255);
            }
            else if (row == 3)
            {
                colour = new Color(255, 80, 70);
            }
        }
        public override void Update(GameTime gameTime)
        {            
            if (ignoreCollision > 0)
                ignoreCollision--;

            if (Stopped)
                Die();

            // Frame timing uses raw milliseconds, not TimeDelta, and loops frames 0 to 5 every 80
            // ms.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Frame++;
                Timer = 0;
                if (Frame > 5)
                {
                    Frame = 0;
                }
            }

            switchx = false;
            switchz = false;
            // X moves and resolves before Z, so a pushout on one axis is in place before the other
            // axis is tested.
            Position.X += Velocity.X * Game1.TimeDelta;
            CollisionX();

            Position.Z += Velocity.Z * Game1.TimeDelta;
            CollisionZ();

            // Velocity flips after both passes so that the pushout, not the flip, moves the orb
            // out of the wall this tick.
            if (switchx)
            {
                Velocity.X *= -1;
                switchCount++;
            }

            if (switchz)
            {
                Velocity.Z *= -1;
                switchCount++;
            }                        

            if (switchx || switchz)
            {                
                for (int i = 0; i < 8; i++)
                {
                    int randX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int randY = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int randWH = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(randX, Game1.RandomNumber.Next(30, 40), randY),
                                                          new Vector3(
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100)),
                                                          new Vector3(randWH, 0, randWH), colour, 1, 0));
                }
            }

            // The fourth bounce ends the orb with Die.
            if (switchCount > 3)
            {
                Die();
            }

            Rectangle playerRect = Game1.player.GetRectangle();
            Rectangle orbRect = this.GetRectangle();
            // The player is damaged from the point one velocity step behind the orb, with no
            // rolling exemption.
            if (playerRect.Intersects(orbRect))
            {
                Die();
                Game1.player.DamageMe(this.Position - this.Velocity, 1, 8, false);
            }

            // The orb is culled one tile (64 units) beyond the level edges, or once Alpha drops
            // below 0.
            if (Position.X > Game1.CurrentLevel.Width * 64 + 64 ||
                Position.X < -64 ||
                Position.Z > Game1.CurrentLevel.Height * 64 + 64 ||
                Position.Z < -64 ||
                Alpha < 0)
            {
                Alive = false;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The 29-unit frame comes from a column set by Frame and a row set by Row. It is drawn
            // lifted by Y and sorts by Z plus 1000.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + (this.Frame * 29), 447 + (this.Row * 29), 29, 29), Color.White * Alpha,
                                 Rotation, new Vector2(15), Scale, Se, Position.Z + 1000);
        }

        /// <summary>
        /// Stop ends the orb at once through Die.
        /// </summary>
        public override void Stop()
        {
            Die();
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Microsoft.Xna.Framework.Rectangle?(new Microsoft.Xna.Framework.Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29)), Color.White * 0.3f,
                                 this.Rotation, new Vector2(15), Scale, Se, 0);
            // A second, dimmer glow uses the first frame at ground level, without the Y lift.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Microsoft.Xna.Framework.Rectangle?(new Microsoft.Xna.Framework.Rectangle(320, 447 + Row * 29, 29, 29)), Color.White * 0.2f,
                                 this.Rotation, new Vector2(15), Scale, Se, 0);
        }
        public override void Die()
        {
            // Alive is cleared even when showDie is false, so a silent death still removes the
            // orb.
            if (Alive)
            {
                Alive = false;
                if (showDie)
                {
                    Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 10, 0.15f, 0, 4);
                    Game1.playSoundCue("blank156", Position);
                    for (int i = 0; i < 8; i++)
                    {
                        int randX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                        int randY = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                        int randWH = Game1.RandomNumber.Next(1, 3);
                        Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(randX, Game1.RandomNumber.Next(20, 40), randY),
                                                              new Vector3(
                                                                Game1.RandomFloat(-600, 600, 100),
                                                                Game1.RandomFloat(-600, 600, 100),
                                                                Game1.RandomFloat(-600, 600, 100)),
                                                              new Vector3(randWH, 0, randWH), colour, 1, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Scans the three tile columns and three tile rows around the orb's cell. At X = 200 the
        /// cell is 3, so columns 2 to 4 are checked. The ranges are clamped to the grid, which is
        /// indexed [row, column].
        /// </summary>
        public override void CollisionX()
        {
            int gridWidth = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int gridHeight = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int gridStartX = (int)(Position.X / 64) - 1;
            int gridStopX = (int)(Position.X / 64) + 2;

            int gridStartZ = (int)(Position.Z / 64) - 1;
            int gridStopZ = (int)(Position.Z / 64) + 2;

            if (gridStartX < 0)
                gridStartX = 0;
            if (gridStopX > gridHeight)
                gridStopX = gridHeight;
            if (gridStartZ < 0)
                gridStartZ = 0;
            if (gridStopZ > gridWidth)
                gridStopZ = gridWidth;

            Rectangle tempRect;
            Rectangle thisRect = this.GetRectangle();

            for (int y = gridStartZ; y < gridStopZ; y++)
                for (int x = gridStartX; x < gridStopX; x++)
                {
                    // A cell value of 1 is solid here; other values are passed over.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                    {
                        tempRect = new Rectangle(x * 64, y * 64, 64, 64);

                        if (thisRect.Intersects(tempRect))
                        {
                            // The orb is pushed to whichever side of the tile its center is on,
                            // plus twice Size.X. For the tile at column 3 (192 to 256), an orb at
                            // 230 moves to 256 + 16 = 272.
                            if (this.Position.X > (x * 64) + 32)
                            {
                                Position.X = (x * 64) + 64 + (Size.X * 2);
                            }
                            else
                            {
                                Position.X = (x * 64) - Size.X * 2;
                            }
                            switchx = true;
                        }
                    }
                }

            // The rectangle is refetched so the animated colliders are tested against the position
            // after the tile pushout.
            thisRect = this.GetRectangle();
            foreach (Rectangle coll in Game1.CurrentLevel.Coll_Anims)
            {
                if (coll.Intersects(thisRect))
                {
                    // The same side-of-center rule applies, using the collider's own bounds.
                    if (this.Position.X > coll.X + coll.Width / 2)
                    {
                        Position.X = coll.Right + (Size.X * 2);
                    }
                    else
                    {
                        Position.X = coll.X - Size.X * 2;
                    }
                    switchx = true;
                }
            }
        }
        /// <summary>
        /// Mirrors CollisionX on Z: the same 3 by 3 tile scan, pushout by twice Size.Y and the same
        /// animated colliders, and it sets switchz.
        /// </summary>
        public override void CollisionZ()
        {
            int gridWidth = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int gridHeight = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int gridStartX = (int)(Position.X / 64) - 1;
            int gridStopX = (int)(Position.X / 64) + 2;

            int gridStartZ = (int)(Position.Z / 64) - 1;
            int gridStopZ = (int)(Position.Z / 64) + 2;

            if (gridStartX < 0)
                gridStartX = 0;
            if (gridStopX > gridHeight)
                gridStopX = gridHeight;
            if (gridStartZ < 0)
                gridStartZ = 0;
            if (gridStopZ > gridWidth)
                gridStopZ = gridWidth;

            Rectangle tempRect;
            Rectangle thisRect = this.GetRectangle();

            for (int y = gridStartZ; y < gridStopZ; y++)
                for (int x = gridStartX; x < gridStopX; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                    {
                        tempRect = new Rectangle(x * 64, y * 64, 64, 64);

                        if (thisRect.Intersects(tempRect))
                        {
                            // The orb is pushed below the tile if its center is past the tile's
                            // midpoint in Z, otherwise above it. Tile row 2 (128 to 192) with Z =
                            // 170 moves to 192 + 14 = 206.
                            if (this.Position.Z > (y * 64) + 32)
                            {
                                Position.Z = (y * 64) + 64 + (Size.Y * 2);
                            }
                            else
                            {
                                Position.Z = (y * 64) - Size.Y * 2;
                            }
                            switchz = true;
                        }
                    }
                }

            // The collision rectangle is refetched after the tile pushout before the animated
            // colliders are tested.
            thisRect = this.GetRectangle();
            foreach (Rectangle coll in Game1.CurrentLevel.Coll_Anims)
            {
                if (coll.Intersects(thisRect))
                {
                    if (this.Position.Z > coll.Y + (coll.Height / 2))
                    {
                        Position.Z = coll.Bottom + (Size.Y * 2);
                    }
                    else
                    {
                        Position.Z = coll.Y - Size.Y * 2;
                    }
                    switchz = true;
                }
            }
        }

        
    }
}
