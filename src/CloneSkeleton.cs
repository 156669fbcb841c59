/*
 * A walking copy of the player that reads the same directional input, fades and grows in, and
 * moves with the same acceleration and speed caps as written here. Each update turns input into
 * velocity, then moves along X and resolves X collisions, then moves along Z and resolves Z
 * collisions, then picks a sprite animation. After moving, it checks whether it and the player
 * each stand inside some MirrorPuzzleTile rectangle. If either does not, it bursts into particles,
 * marks itself dead and resets the velocity and frame of every such tile.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CloneSkeleton : LevelObject
    {
        public int state;
        /// <summary>
        /// Copied from the player on creation and on every update; in the idle pose Draw uses it as
        /// a sprite column, so Direction 1 selects x = 0 and Direction 2 selects x = 32.
        /// </summary>
        public int Direction;

        public Vector3 startPosition = Vector3.Zero;


        /// <summary>
        /// Chooses the sprite sheet row in Draw; it starts as Idle, the enum's first value.
        /// </summary>
        Animations animation;

        enum Animations
        {
            Idle,
            WalkUp,
            WalkSide,
            WalkDown
        }

        /// <summary>
        /// Alpha and Scale start at 0 so the clone fades and grows in over its first updates.
        /// </summary>
        public CloneSkeleton(Vector3 position)
        {
            this.Name = "CloneSkeleton";
            this.Position = position;
            // X and Z extents are doubled when collision code pushes the clone clear of a wall,
            // giving offsets of 24 on X and 16 on Z.
            this.Size = new Vector3(12, 0, 8);

            this.TwoDimentional = false;
            this.Collidable = true;
            this.PlayerSlideOff = false;
            this.Enemy_Collidable = true;
            this.Breakable = true;

            // Vector3 is a struct, so this copies the player's current velocity and the clone
            // carries on at that speed; nothing links the two afterwards.
            this.Velocity = Game1.player.Velocity;

            this.Direction = Game1.player.Direction;

            this.Alpha = 0;
            this.Scale = 0;
        }

        public override void Init()
        {
            // Records where the clone stood when Init ran.
            startPosition = this.Position;
        }

        /// <summary>
        /// Touching the player has no effect.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {

        }

        public override void Update(GameTime gameTime)
        {
            // Alpha steps by 0.1 until it reaches about 0.8 after eight updates, and Scale steps
            // by 0.2 until it reaches about 4 after twenty.
            if (Alpha < 0.75f)
                Alpha += 0.1f;
            if (Scale < 4.0f)
                Scale += 0.2f;

            // Right wins over left. With no horizontal input both checks below run in turn, then
            // values near zero snap to 0; for example 1.2 becomes 0.7, and on the next update 0.7
            // becomes 0.2 and then snaps to 0.
            if (Input.PressingRight())
            {
                Velocity.X += 0.5f;
            }else
            if (Input.PressingLeft())
            {
                Velocity.X -= 0.5f;
            }else
            {
                if (Velocity.X > 0)
                    Velocity.X -= 0.5f;
                if (Velocity.X < 0)
                    Velocity.X += 0.5f;
                if (Velocity.X > -0.5f && Velocity.X < 0.5f)
                    Velocity.X = 0;
            }
            // Up wins over down, and up lowers Z. Without vertical input Z decays toward zero
            // exactly as X does.
            if (Input.PressingUp())
            {
                Velocity.Z -= 0.5f;
            }else
            if (Input.PressingDown())
            {
                Velocity.Z += 0.5f;
            }else
            {
                if (Velocity.Z > 0)
                    Velocity.Z -= 0.5f;
                if (Velocity.Z < 0)
                    Velocity.Z += 0.5f;
                if (Velocity.Z > -0.5f && Velocity.Z < 0.5f)
                    Velocity.Z = 0;
            }

            // Horizontal speed is capped at 4 and vertical speed at 3.25 in each direction.
            float TopSpeed = 4.0f;
            float TopSpeed2 = 3.25f;
            if (Velocity.X > TopSpeed)
                Velocity.X = TopSpeed;
            if (Velocity.X < -TopSpeed)
                Velocity.X = -TopSpeed;
            if (Velocity.Z > TopSpeed2)
                Velocity.Z = TopSpeed2;
            if (Velocity.Z < -TopSpeed2)
                Velocity.Z = -TopSpeed2;

            // While the player is grappling or RexTeleport_State is above 1, the clone stands
            // still for this update.
            if (Game1.player.Grappling > 0 || Game1.player.RexTeleport_State > 1)
            {
                Velocity = Vector3.Zero;
            }



            // Each axis is moved and resolved separately, so a push-out only corrects the axis
            // that just moved and the clone can slide along a wall.
            Position.X += Velocity.X;
            CollisionX();
            Position.Z += Velocity.Z;
            CollisionZ();

            Direction = Game1.player.Direction;
            
            // The X checks come after the Z checks, so any horizontal movement overrides the
            // vertical pose and diagonal walking shows the side animation. Moving left flips that
            // sprite.
            if (Velocity.Z > 0)
            {
                animation = Animations.WalkDown;
                Se = SpriteEffects.None;
            }
            else
            if (Velocity.Z < 0)
            {
                animation = Animations.WalkUp;
                Se = SpriteEffects.None;
            }
           
            if (Velocity.X > 0)
            {
                animation = Animations.WalkSide;
                Se = SpriteEffects.None;
            }
            else
            if (Velocity.X < 0)
            {
                animation = Animations.WalkSide;
                Se = SpriteEffects.FlipHorizontally;
            }

            // While the clone is still, the frame resets to 0. While it moves, scaled elapsed
            // milliseconds build up, and each time the total passes 80 the timer resets, dropping
            // any excess, and the frame steps through 0 to 7. With 16 ms updates and TimeDelta 1
            // the totals run 16, 32, 48, 64, 80, 96, so the frame advances every sixth update.
            if (Velocity == Vector3.Zero)
            {
                animation = Animations.Idle;
                Frame = 0;
            }else
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                int TimerMax = 80;
                if (Timer > TimerMax)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                }
            }
            // Positions are truncated to integers before the containment test. The two flags may
            // be satisfied by different tiles.
            bool sitting_on_tile = false;
            bool sitting_on_tile_player = false;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                {
                    Rectangle rectangle = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                    if (rectangle.Contains((int)Position.X, (int)Position.Z))
                    {
                        sitting_on_tile = true;

                    }
                    if (rectangle.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    {
                        sitting_on_tile_player = true;

                    }
                }
            }
            // The clone survives only while both it and the player are on a tile. Otherwise it is
            // removed, and every tile's Y and Z velocity is zeroed and any tile on frame 2 goes
            // back to frame 1.
            if (!sitting_on_tile || !sitting_on_tile_player)
            {

                Game1.makeParticleExplosion(Position, Color.White, 8, 5, .45f);
                Game1.makeLightOrb(this.Position, 5, .45f, 0, 0);
                Game1.playSoundCue("blank176");
                this.Alive = false;

                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                    {
                        MirrorPuzzleTile tile = (MirrorPuzzleTile)Game1.CurrentLevel.LevelObjects[i];
                        tile.Velocity.Y = 0.0f;
                        tile.Velocity.Z = 0.0f;
                        if (Game1.CurrentLevel.LevelObjects[i].Frame == 2)
                            Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Every pose uses the player sprite sheet, a 32-pixel cell, origin (16, 22) and layer
        /// depth Position.Z + Zdepth. Walking frames start at x = 160, so frame 7 reads x = 384.
        /// Rows are 0 for walking down, 32 for side and 64 for up.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (animation == Animations.Idle)
            {
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(32 * (Direction - 1), 0, 32, 32),
                Color.White * Alpha,
                0.0f, new Vector2(16, 22),
                Scale,
                Se,
                Position.Z + Zdepth);
            }else                    
            if (animation == Animations.WalkDown)
            {
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(160 + Frame * 32, 0, 32, 32),
                Color.White * Alpha,
                0.0f, new Vector2(16, 22),
                Scale,
                Se,
                Position.Z + Zdepth);
            }else
            if (animation == Animations.WalkSide)
            {
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(160 + Frame * 32, 32, 32, 32),
                Color.White * Alpha,
                0.0f, new Vector2(16, 22),
                Scale,
                Se,
                Position.Z + Zdepth);
            }else
            if (animation == Animations.WalkUp)
            {
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(160 + Frame * 32, 64, 32, 32),
                Color.White * Alpha,
                0.0f, new Vector2(16, 22),
                Scale,
                Se,
                Position.Z + Zdepth);
            }
        }

        /// <summary>
        /// Only the 3 by 3 block of 64-pixel grid cells around the clone is checked, clamped to the
        /// grid edges; the grid is indexed by Z cell and then X cell. A cell of value 19 is solid.
        /// The clone is pushed to whichever side of the cell its X lies on: for cell column 3 (192
        /// to 256), X = 250 is past the midpoint 224, so X becomes 256 + 24 = 280.
        /// </summary>
        public override void CollisionX()
        {
            #region Collision Detection With Grid
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int cols = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int j_start = (int)(this.Position.X / 64) - 1;
            int j_end = (int)(this.Position.X / 64) + 2;
            int i_start = (int)(this.Position.Z / 64) - 1;
            int i_end = (int)(this.Position.Z / 64) + 2;

            if (j_start < 0)
                j_start = 0;
            if (j_end > cols)
                j_end = cols;
            if (i_start < 0)
                i_start = 0;
            if (i_end > rows)
                i_end = rows;

            Rectangle rect, myrect;
            myrect = this.GetRectangle();

            for (int i = i_start; i < i_end; i++)
            {
                for (int j = j_start; j < j_end; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] == 19)
                    {
                        rect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (myrect.Intersects(rect))
                        {
                            if (this.Position.X > j * 64 + 32)
                            {
                                this.Position.X = j * 64 + 64 + this.Size.X*2;
                            }
                            else
                            {
                                this.Position.X = j * 64 - this.Size.X*2;
                            }

                        }
                    }
                }
            }

            #endregion

            #region Collision Detection with LevelObjects
            // The rectangle is rebuilt because the grid pass may have moved the clone. Each
            // intersecting rectangle pushes it out by the same midpoint rule.
            myrect = this.GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(myrect))
                {
                    if (this.Position.X > r.X + r.Width / 2)
                    {
                        this.Position.X = r.Right + this.Size.X*2;
                    }
                    else
                    {
                        this.Position.X = r.X - this.Size.X*2;
                    }

                }
            }


            #endregion

        }
        /// <summary>
        /// Works like CollisionX but along Z, using row midpoints and an offset of Size.Z * 2 = 16.
        /// For row 2 (128 to 192), Z = 140 is below the midpoint 160, so Z becomes 128 - 16 = 112.
        /// </summary>
        public override void CollisionZ()
        {
            #region Collision Detection With Grid
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int cols = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int j_start = (int)(this.Position.X / 64) - 1;
            int j_end = (int)(this.Position.X / 64) + 2;
            int i_start = (int)(this.Position.Z / 64) - 1;
            int i_end = (int)(this.Position.Z / 64) + 2;

            if (j_start < 0)
                j_start = 0;
            if (j_end > cols)
                j_end = cols;
            if (i_start < 0)
                i_start = 0;
            if (i_end > rows)
                i_end = rows;

            Rectangle rect, myrect;
            myrect = this.GetRectangle();

            for (int i = i_start; i < i_end; i++)
            {
                for (int j = j_start; j < j_end; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] == 19)
                    {
                        rect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (myrect.Intersects(rect))
                        {
                            if (this.Position.Z > i * 64 + 32)
                            {
                                this.Position.Z = i * 64 + 64 + this.Size.Z*2;
                            }
                            else
                            {
                                this.Position.Z = i * 64 -this.Size.Z*2;
                            }

                        }
                    }
                }
            }

            #endregion

            #region Collision Detection with LevelObjects
            // The rebuilt rectangle includes any grid push-out. A rectangle's vertical middle
            // decides whether the clone goes below its bottom or above its top.
            myrect = this.GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(myrect))
                {
                    if (this.Position.Z > r.Y + r.Height / 2)
                    {
                        this.Position.Z = r.Bottom + this.Size.Z*2;
                    }
                    else
                    {
                        this.Position.Z = r.Top - this.Size.Z*2;
                    }

                }
            }


            #endregion


        }
    }
}
