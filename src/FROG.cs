namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Ambient frog that idles and hops near its spawn, and when the player comes within 160 units
    /// runs to water (collision value 0x15) or else a tree and vanishes there.
    /// </summary>
    public class Frog : LevelObject
    {
        private Animations animation;
        private int SecondTimer;
        private Vector3 startPosition;
        private Vector2 treePosition;
        private bool inited;

        /// <summary>
        /// Position is only provisional here; Init2 snaps it to a tile on the first update, once
        /// the level grid can be read.
        /// </summary>
        public Frog(Vector3 position)
        {
            Name = "Frog";
            base.Position = position;
            this.startPosition = base.Position;
            base.Size = new Vector3(6f, 6f, 6f);
            base.FrameSize = new Point(12, 17);
            base.Center = new Vector2(6f, 14f);
            base.Zdepth = Game1.RandomFloat(0, 0x3e7, 1000f);
            base.Collidable = false;
            // Random initial idle time staggers frogs so they do not all start hopping together.
            base.Timer = Game1.RandomNumber.Next(0x3e8);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Runs once, on the first Update. Snaps to a random spot 16..48 units inside the current
        /// 64-unit tile, e.g. X 200 becomes 192 plus 16..48.
        /// </summary>
        public void Init2(){
            this.inited = true;
            base.Position.X = (((int) base.Position.X) / 0x40) * 0x40;
            base.Position.X += Game1.RandomNumber.Next(0x10, 0x31);
            base.Position.Z = (((int) base.Position.Z) / 0x40) * 0x40;
            base.Position.Z += Game1.RandomNumber.Next(0x10, 0x31);
            int num = ((int) base.Position.X) / 0x40;
            int num2 = ((int) base.Position.Z) / 0x40;
            // Border tiles are rejected so the neighbour lookups below stay inside the grid; a
            // frog spawned on the outer ring is removed.
            if (((num > 0) && (num2 > 0)) && ((num < (Game1.CurrentLevel.Width - 1)) && (num2 < (Game1.CurrentLevel.Height - 1))))
            {
                // On a blocked tile, shift one tile to the first open neighbour in order right,
                // left, down, up; if all four are blocked the frog is removed.
                if (Game1.CurrentLevel.Grid_Collision[num2, num] != 0)
                {
                    if (Game1.CurrentLevel.Grid_Collision[num2, num + 1] == 0)
                    {
                        base.Position.X += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[num2, num - 1] == 0)
                    {
                        base.Position.X -= 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[num2 + 1, num] == 0)
                    {
                        base.Position.Z += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[num2 - 1, num] == 0)
                    {
                        base.Position.Z -= 64f;
                    }
                    else
                    {
                        base.Alive = false;
                    }
                }
            }
            else
            {
                base.Alive = false;
            }
            // Wander home is set after snapping so later wandering centres on the adjusted spot.
            this.startPosition = base.Position;
        }

        public override void Update(GameTime gameTime){
            if (!this.inited)
            {
                this.Init2();
            }
            if (this.animation == Animations.Idle)
            {
                // Idle counts down in scaled milliseconds; below zero a walk of 1..3 hop cycles
                // begins.
                base.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer < 0)
                {
                    this.animation = Animations.Walk;
                    this.SecondTimer = Game1.RandomNumber.Next(1, 4);
                    // Random heading in about -3.14..3.14 radians, a full circle.
                    float num = Game1.RandomFloat(-314, 0x13a, 100f);
                    // More than 130 units from home, the heading is replaced by one pointing back
                    // toward home, keeping frogs near their spawn.
                    if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(startPosition.X, startPosition.Z)) > 130f)
                    {
                        num = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                    }
                    Vector2 vector = AngleToVector(num) * 1.5f;
                    base.Velocity = new Vector3(vector.X, 0f, vector.Y);
                }
            }
            else if (this.animation == Animations.Walk)
            {
                base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    base.Frame++;
                    // Frame 7 is always skipped, so a cycle runs 0..6 then 8..10.
                    if (base.Frame == 7)
                    {
                        base.Frame = 8;
                    }
                    if (base.Frame > 10)
                    {
                        base.Frame = 0;
                        this.SecondTimer--;
                        if (this.SecondTimer < 1)
                        {
                            this.animation = Animations.Idle;
                            base.Frame = 0;
                            base.Timer = Game1.RandomNumber.Next(0x3e8, 0x7d0);
                        }
                    }
                }
                // Only frames 2..5 move the frog, giving hop-then-pause motion rather than a
                // constant slide.
                if ((base.Frame > 1) && (base.Frame < 6))
                {
                    base.Position.X += base.Velocity.X * Game1.TimeDelta;
                    // X and Z are moved and resolved separately so a blocked axis does not stop
                    // sliding along the other.
                    this.CollisionX();
                    base.Position.Z += base.Velocity.Z * Game1.TimeDelta;
                    this.CollisionZ();
                }
                if (base.Velocity.X < 0f)
                {
                    base.Se = SpriteEffects.FlipHorizontally;
                }
                else if (base.Velocity.X > 0f)
                {
                    this.Se = SpriteEffects.None;
                }
            }
            else if (this.animation == Animations.RunToTree)
            {
                base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    base.Frame++;
                    if (base.Frame == 7)
                    {
                        base.Frame = 8;
                    }
                    if (base.Frame > 10)
                    {
                        // Fleeing loops back to frame 1, not 0, so the cycle does not start on the
                        // idle pose.
                        base.Frame = 1;
                    }
                }
                if ((base.Frame > 1) && (base.Frame < 6))
                {
                    // Fleeing moves without collision checks so the frog can reach a water or tree
                    // tile that blocks normal movement.
                    base.Position.X += base.Velocity.X * Game1.TimeDelta;
                    base.Position.Z += base.Velocity.Z * Game1.TimeDelta;
                }
                if (base.Velocity.X < 0f)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (base.Velocity.X > 0f)
                {
                    Se = SpriteEffects.None;
                }
                // Water is only checked on frames 8..10, after the hop lands, so the splash
                // happens on landing.
                if (base.Frame > 7)
                {
                    int num2 = ((int)base.Position.X) / 0x40;
                    int num3 = ((int)base.Position.Z) / 0x40;
                    // Off the grid the frog is removed rather than indexing outside
                    // Grid_Collision.
                    if (((num2 > -1) && (num3 > -1)) && ((num2 < Game1.CurrentLevel.Width) && (num3 < Game1.CurrentLevel.Height)))
                    {
                        if (Game1.CurrentLevel.Grid_Collision[((int)base.Position.Z) / 0x40, ((int)base.Position.X) / 0x40] == 0x15)
                        {
                            Alive = false;
                            // Splash: 20 small light-blue squares thrown upward with random
                            // spread, plus one ripple.
                            for (int i = 0; i < 20; i++)
                            {
                                int num5 = Game1.RandomNumber.Next(1, 3);
                                Game1.Particles.Add(new P_WaterSquare(Position + new Vector3(Game1.RandomNumber.Next(-8, 9), 0f, Game1.RandomNumber.Next(4, 8)), new Vector3(Game1.RandomNumber.Next(-3, 4), Game1.RandomNumber.Next(3, 6), Game1.RandomNumber.Next(2, 4)), new Vector3(num5, 0f, num5), Color.LightBlue));
                            }
                            Game1.Particles.Add(new WaterRipple(new Vector3(Position.X + 0f, 0f, Position.Z + 0f), 3, 4f));
                        }
                    }
                    else
                    {
                        Alive = false;
                    }
                }
                // Tree target reached. When fleeing to water, treePosition is zero, so this also
                // removes a frog that reaches the world origin.
                if (Vector2.Distance(PositionV2(), this.treePosition) < 8f)
                {
                    Alive = false;
                }
            }
            // Flee check runs only when not already fleeing, so the target is picked once.
            if (this.animation != Animations.RunToTree)
            {
                float num7 = Vector2.Distance(PositionV2(), Game1.player.PositionV2());
                if (num7 < 160f)
                {
                    bool flag = false;
                    Point zero = Point.Zero;
                    // Water search starts as a 3x3 tile box around the frog, clamped to the grid.
                    int num9 = ((int)Position.X) / 0x40;
                    int num10 = ((int)Position.Z) / 0x40;
                    num9--;
                    num10--;
                    int num11 = num9 + 3;
                    int num12 = num10 + 3;
                    if (num9 < 0)
                    {
                        num9 = 0;
                    }
                    if (num11 > Game1.CurrentLevel.Width)
                    {
                        num11 = Game1.CurrentLevel.Width;
                    }
                    if (num10 < 0)
                    {
                        num10 = 0;
                    }
                    if (num12 > Game1.CurrentLevel.Height)
                    {
                        num12 = Game1.CurrentLevel.Height;
                    }
                    // Up to 10 rounds, each growing the box by one tile per side, so water up to
                    // about 11 tiles away can be found; the first water tile in row order wins,
                    // not the nearest.
                    for (int j = 0; j < 10; j++)
                    {
                        for (int k = num10; k < num12; k++)
                        {
                            for (int m = num9; m < num11; m++)
                            {
                                if (Game1.CurrentLevel.Grid_Collision[k, m] == 0x15)
                                {
                                    zero = new Point(m, k);
                                    flag = true;
                                    break;
                                }
                            }
                            if (flag)
                            {
                                break;
                            }
                        }
                        if (flag)
                        {
                            break;
                        }
                        num9--;
                        num11 += 2;
                        if (num9 < 0)
                        {
                            num9 = 0;
                        }
                        if (num11 > Game1.CurrentLevel.Width)
                        {
                            num11 = Game1.CurrentLevel.Width;
                        }
                        num10--;
                        num12 += 2;
                        if (num10 < 0)
                        {
                            num10 = 0;
                        }
                        if (num12 > Game1.CurrentLevel.Height)
                        {
                            num12 = Game1.CurrentLevel.Height;
                        }
                    }
                    if (flag)
                    {
                        Vector2 zero2 = Vector2.Zero;
                        // Aim at the centre of the water tile, e.g. tile (3,5) gives (224,352).
                        zero2.X = (zero.X * 0x40) + 0x20;
                        zero2.Y = (zero.Y * 0x40) + 0x20;
                        float num14 = VectorToAngle(new Vector2(zero2.X - Position.X, zero2.Y - Position.Z));
                        Vector2 vector2 = AngleToVector(num14) * 5f;
                        Velocity = new Vector3(vector2.X, 0f, vector2.Y);
                        // Zero target so the tree-arrival check does not fire; the frog is removed
                        // by the water check instead.
                        this.treePosition = Vector2.Zero;
                        this.animation = Animations.RunToTree;
                    }
                    if (!flag)
                    {
                        // Quadrant of the player relative to the frog: 1 right-above, 2
                        // right-below, 3 left-below, 4 left-above.
                        int num15 = 0;
                        if (Game1.player.Position.X > Position.X)
                        {
                            if (Game1.player.Position.Z < Position.Z)
                            {
                                num15 = 1;
                            }
                            else
                            {
                                num15 = 2;
                            }
                        }
                        else if (Game1.player.Position.Z < Position.Z)
                        {
                            num15 = 4;
                        }
                        else
                        {
                            num15 = 3;
                        }
                        int num16 = -1;
                        // Reset as the best distance so far; a tree farther than 10000 is never
                        // chosen.
                        num7 = 10000f;
                        Vector2 vector3 = Vector2.Zero;
                        for (int n = 0; n < Game1.CurrentLevel.Animations.Count; n++)
                        {
                            if (Game1.CurrentLevel.Animations[n].name.ToLower().Contains("tree"))
                            {
                                // Anchor near the tree's base: horizontal middle and 64 above the
                                // bottom, assuming sprites drawn at 4x.
                                vector3.X = Game1.CurrentLevel.Animations[n].position.X + (Game1.CurrentLevel.Animations[n].width * 2);
                                vector3.Y = Game1.CurrentLevel.Animations[n].position.Y + (Game1.CurrentLevel.Animations[n].height * 4) - 64f;
                                // Keeps only trees not on the player's side on both axes; a tree
                                // on either the far X or far Z side is allowed.
                                if ((num15 == 1) && ((vector3.X < Position.X) || (vector3.Y > Position.Z)))
                                {
                                    float num18 = Vector2.Distance(PositionV2(), vector3);
                                    if (num18 < num7)
                                    {
                                        num7 = num18;
                                        num16 = n;
                                    }
                                }
                                else if ((num15 == 2) && ((vector3.X < Position.X) || (vector3.Y < Position.Z)))
                                {
                                    float num19 = Vector2.Distance(PositionV2(), vector3);
                                    if (num19 < num7)
                                    {
                                        num7 = num19;
                                        num16 = n;
                                    }
                                }
                                else if ((num15 == 3) && ((vector3.X > Position.X) || (vector3.Y < Position.Z)))
                                {
                                    float num20 = Vector2.Distance(PositionV2(), vector3);
                                    if (num20 < num7)
                                    {
                                        num7 = num20;
                                        num16 = n;
                                    }
                                }
                                else if ((num15 == 4) && ((vector3.X > Position.X) || (vector3.Y > Position.Z)))
                                {
                                    float num21 = Vector2.Distance(PositionV2(), vector3);
                                    if (num21 < num7)
                                    {
                                        num7 = num21;
                                        num16 = n;
                                    }
                                }
                            }
                        }
                        // With no water and no allowed tree the frog stays where it is and checks
                        // again next frame.
                        if (num16 != -1)
                        {
                            vector3.X = Game1.CurrentLevel.Animations[num16].position.X + (Game1.CurrentLevel.Animations[num16].width * 2);
                            vector3.Y = Game1.CurrentLevel.Animations[num16].position.Y + (Game1.CurrentLevel.Animations[num16].height * 4) - 64f;
                            float num22 = VectorToAngle(new Vector2(vector3.X - Position.X, vector3.Y - Position.Z));
                            // Fleeing speed 5 versus 1.5 for wandering.
                            Vector2 vector4 = AngleToVector(num22) * 5f;
                            Velocity = new Vector3(vector4.X, 0f, vector4.Y);
                            this.treePosition = vector3;
                            this.animation = Animations.RunToTree;
                        }
                    }
                }
            }
            // Removed once more than one tile outside the level on any side.
            if ((((base.Position.X < -64f) || (base.Position.X > ((Game1.CurrentLevel.Width * 0x40) + 0x40))) || (base.Position.Z < -64f)) || (base.Position.Z > ((Game1.CurrentLevel.Height * 0x40) + 0x40)))
            {
                base.Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch){
            // Y lifts the sprite on screen; depth follows Z so lower objects draw in front.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        }

        private enum Animations
        {
            Idle,
            Walk,
            RunToTree
        }
    }
}
