/*
 * A lizard idles, scurries around its spawn point and, when the player comes within 160 pixels,
 * runs to the nearest tree outside the player's quadrant and disappears there. Update drives an
 * Idle/Walk/RunToTree state machine, with Timer counted in milliseconds. Init2 runs once from the
 * first Update to move the spawn onto a free tile. Draw takes the 18x9 cell from Frame and sorts
 * by Z.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Lizard : LevelObject
    {
        /// <summary>
        /// Defaults to Idle, so the lizard first waits out the constructor's Timer.
        /// </summary>
        private Animations animation;
        /// <summary>
        /// In Walk, the number of frame steps left, not cycles.
        /// </summary>
        private int SecondTimer;
        /// <summary>
        /// Home point for the 130-pixel return check; Init2 resets it.
        /// </summary>
        private Vector3 startPosition;
        /// <summary>
        /// Anchor of the chosen tree; reaching within 8 pixels of it removes the lizard.
        /// </summary>
        private Vector2 treePosition;
        private bool inited;

        public Lizard(Vector3 position)
        {
            Name = "Lizard";
            base.Position = position;
            this.startPosition = base.Position;
            base.Size = new Vector3(6f, 6f, 6f);
            base.FrameSize = new Point(0x12, 9);
            base.Center = new Vector2(9f, 6f);
            base.Zdepth = Game1.RandomFloat(0, 0x3e7, 1000f);
            base.Collidable = false;
            // The initial idle is only 0–199 ms, much shorter than the 1000–1999 ms waits that
            // follow each walk.
            base.Timer = Game1.RandomNumber.Next(200);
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
        /// Snaps the spawn to a random point 16–48 pixels into its tile; for example, Z 70 goes to
        /// 64, then to 80–112. A blocked spawn then moves one tile to the first free neighbour
        /// (right, left, below, above), or the lizard is removed; edge tiles are removed outright.
        /// </summary>
        public void Init2()
        {
            this.inited = true;
            base.Position.X = (((int) base.Position.X) / 0x40) * 0x40;
            base.Position.X += Game1.RandomNumber.Next(0x10, 0x31);
            base.Position.Z = (((int) base.Position.Z) / 0x40) * 0x40;
            base.Position.Z += Game1.RandomNumber.Next(0x10, 0x31);
            int tileX = ((int) base.Position.X) / 0x40;
            int tileZ = ((int) base.Position.Z) / 0x40;
            if (((tileX > 0) && (tileZ > 0)) && ((tileX < (Game1.CurrentLevel.Width - 1)) && (tileZ < (Game1.CurrentLevel.Height - 1))))
            {
                if (Game1.CurrentLevel.Grid_Collision[tileZ, tileX] != 0)
                {
                    if (Game1.CurrentLevel.Grid_Collision[tileZ, tileX + 1] == 0)
                    {
                        base.Position.X += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[tileZ, tileX - 1] == 0)
                    {
                        base.Position.X -= 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[tileZ + 1, tileX] == 0)
                    {
                        base.Position.Z += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[tileZ - 1, tileX] == 0)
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
            this.startPosition = base.Position;
        }

        public override void Update(GameTime gameTime)
        {
            if (!this.inited)
            {
                // Deferred to the first update, so the level that is current at that time is used.
                this.Init2();
            }
            if (this.animation == Animations.Idle)
            {
                base.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer < 0)
                {
                    this.animation = Animations.Walk;
                    // 10–19 frame steps of more than 80 ms each, so roughly 0.8–1.6 s of walking.
                    this.SecondTimer = Game1.RandomNumber.Next(10, 20);
                    float angle = Game1.RandomFloat(-314, 0x13a, 100f);
                    // When more than 130 pixels from home, the lizard heads straight back instead
                    // of taking the random angle.
                    if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(startPosition.X, startPosition.Z)) > 130f)
                    {
                        angle = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                    }
                    Vector2 direction = AngleToVector(angle) * 1.5f;
                    base.Velocity = new Vector3(direction.X, 0f, direction.Y);
                }
            }
            else if (this.animation == Animations.Walk)
            {
                base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    base.Frame++;
                    // A six-frame loop over 0–5.
                    if (base.Frame > 5)
                    {
                        base.Frame = 0;
                    }
                    this.SecondTimer--;
                    // When the steps run out, the lizard idles for 1000–1999 ms.
                    if (this.SecondTimer < 1)
                    {
                        this.animation = Animations.Idle;
                        base.Frame = 0;
                        base.Timer = Game1.RandomNumber.Next(0x3e8, 0x7d0);
                    }
                }
                // Unlike the frog, the lizard moves on every update, one axis at a time with a
                // collision call after each.
                base.Position.X += base.Velocity.X * Game1.TimeDelta;
                this.CollisionX();
                base.Position.Z += base.Velocity.Z * Game1.TimeDelta;
                this.CollisionZ();
                // Facing follows the sign of the X velocity; zero keeps the last facing.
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
                    if (base.Frame > 5)
                    {
                        base.Frame = 0;
                    }
                }
                // Fleeing applies the full velocity with no collision or tile checks. Only
                // reaching the tree or leaving the level removes the lizard.
                base.Position += base.Velocity * Game1.TimeDelta;
                if (base.Velocity.X < 0f)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (base.Velocity.X > 0f)
                {
                    Se = SpriteEffects.None;
                }
                if (Vector2.Distance(PositionV2(), this.treePosition) < 8f)
                {
                    Alive = false;
                }
            }
            // The flee check only runs while the lizard is not already fleeing.
            if (this.animation != Animations.RunToTree)
            {
                float distance = Vector2.Distance(PositionV2(), Game1.player.PositionV2());
                if (distance < 160f)
                {
                    // Same scheme as the frog, with smaller Z as up: 1 right-up, 2 right-down, 3
                    // left-down, 4 left-up; ties count as left and down.
                    int quadrant = 0;
                    if (Game1.player.Position.X > Position.X)
                    {
                        if (Game1.player.Position.Z < Position.Z)
                        {
                            quadrant = 1;
                        }
                        else
                        {
                            quadrant = 2;
                        }
                    }
                    else if (Game1.player.Position.Z < Position.Z)
                    {
                        quadrant = 4;
                    }
                    else
                    {
                        quadrant = 3;
                    }
                    // With no qualifying tree, treeIndex stays −1 and the lizard keeps its state
                    // until the next update.
                    int treeIndex = -1;
                    distance = 10000f;
                    Vector2 treeAnchor = Vector2.Zero;
                    for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
                    {
                        if (Game1.CurrentLevel.Animations[i].name.ToLower().Contains("tree"))
                        {
                            // The anchor is position plus (width*2, height*4 − 64); a tree at (0,
                            // 0) that is 16 wide and 32 high gives (32, 64).
                            treeAnchor.X = Game1.CurrentLevel.Animations[i].position.X + (Game1.CurrentLevel.Animations[i].width * 2);
                            treeAnchor.Y = Game1.CurrentLevel.Animations[i].position.Y + (Game1.CurrentLevel.Animations[i].height * 4) - 64f;
                            // A tree is skipped only when it lies in the player's quadrant
                            // relative to the lizard; among the others the nearest wins.
                            if ((quadrant == 1) && ((treeAnchor.X < Position.X) || (treeAnchor.Y > Position.Z)))
                            {
                                float treeDistance = Vector2.Distance(PositionV2(), treeAnchor);
                                if (treeDistance < distance)
                                {
                                    distance = treeDistance;
                                    treeIndex = i;
                                }
                            }
                            else if ((quadrant == 2) && ((treeAnchor.X < Position.X) || (treeAnchor.Y < Position.Z)))
                            {
                                float treeDistance = Vector2.Distance(PositionV2(), treeAnchor);
                                if (treeDistance < distance)
                                {
                                    distance = treeDistance;
                                    treeIndex = i;
                                }
                            }
                            else if ((quadrant == 3) && ((treeAnchor.X > Position.X) || (treeAnchor.Y < Position.Z)))
                            {
                                float treeDistance = Vector2.Distance(PositionV2(), treeAnchor);
                                if (treeDistance < distance)
                                {
                                    distance = treeDistance;
                                    treeIndex = i;
                                }
                            }
                            else if ((quadrant == 4) && ((treeAnchor.X > Position.X) || (treeAnchor.Y > Position.Z)))
                            {
                                float treeDistance = Vector2.Distance(PositionV2(), treeAnchor);
                                if (treeDistance < distance)
                                {
                                    distance = treeDistance;
                                    treeIndex = i;
                                }
                            }
                        }
                    }
                    if (treeIndex != -1)
                    {
                        // Recomputed because treeAnchor still holds the last tree looked at in the
                        // loop.
                        treeAnchor.X = Game1.CurrentLevel.Animations[treeIndex].position.X + (Game1.CurrentLevel.Animations[treeIndex].width * 2);
                        treeAnchor.Y = Game1.CurrentLevel.Animations[treeIndex].position.Y + (Game1.CurrentLevel.Animations[treeIndex].height * 4) - 64f;
                        float angle = VectorToAngle(new Vector2(treeAnchor.X - Position.X, treeAnchor.Y - Position.Z));
                        // Fleeing speed is 5, against 1.5 for walking.
                        Vector2 direction = AngleToVector(angle) * 5f;
                        Velocity = new Vector3(direction.X, 0f, direction.Y);
                        this.treePosition = treeAnchor;
                        this.animation = Animations.RunToTree;
                    }
                }
            }
            // Being more than one tile outside any level edge removes the lizard.
            if ((((base.Position.X < -64f) || (base.Position.X > ((Game1.CurrentLevel.Width * 0x40) + 0x40))) || (base.Position.Z < -64f)) || (base.Position.Z > ((Game1.CurrentLevel.Height * 0x40) + 0x40)))
            {
                base.Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch){
            // Screen Y is Z minus height; the depth is Z plus a per-lizard random offset.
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
