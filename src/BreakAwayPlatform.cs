/*
 * Implements a floor tile that shakes and crumbles after the player steps on it, then restores
 * itself, run by an integer state machine. onCollision starts the sequence only from state 0 and
 * jumps to state 4. Update ticks that state with time scaled by Game1.TimeDelta. States 4 and 5
 * jitter the sprite through offset, and state 4 also throws dust. Leaving state 5 rewrites the
 * tile's collision-grid cell and starts the crumble frames 1 to 4. Frame 5 leads to state 100, a
 * 2-second wait, and then states 101 to 107 blink the tile. Along the way, state 105 sets the grid
 * cell again, and the machine finally returns to 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class BreakAwayPlatform : LevelObject
    {
        public int waitCounter;
        /// <summary>
        /// state selects the phase: 0 is idle, 1 to 5 are shake steps, 6 is crumbling, and 100 or
        /// more is the wait and blink; stateTimer and offsetTimer count milliseconds within a
        /// phase.
        /// </summary>
        int state, stateTimer, offsetTimer, lastoffset;
        /// <summary>
        /// Pixel jitter added to the draw position; it is cleared once offsetTimer runs out.
        /// </summary>
        Point offset = new Point(0, 0);
        public BreakAwayPlatform(Vector3 position)
        {
            Name = "BreakAwayPlatform";
            Position = position;
            Size = new Vector3(16, 0, 16);
            Collidable = true;
            Enemy_Collidable = true;
            Velocity = new Vector3(0, 0, 0);
            FrameSize = new Point(16, 16);
            Center = new Vector2(8,8);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            // Only an idle platform reacts, and jumping to state 4 makes further contact ignored
            // until the cycle returns to 0.
            if (state == 0)
            {
                Game1.playSoundCue("pressurePlate");
                // The second sound plays 1.25 seconds later through the tweener, which Update
                // advances.
                tweener.Timer(1.25f, 0f).OnComplete(delegate
                {
                    Game1.playSoundCue("blank036");
                });
                state = 4;
                stateTimer = 0;
                offsetTimer = 140;
                // Next(1, 5) gives 1 to 4, and the reroll keeps two jolts in a row from going the
                // same way: 1 is up, 2 right, 3 down, 4 left, each by 4 pixels.
                int direction = Game1.RandomNumber.Next(1, 5);
                while (direction == lastoffset)
                {
                    direction = Game1.RandomNumber.Next(1, 5);
                }
                if (direction == 1)
                {
                    offset.Y = -4;
                }
                else if (direction == 3)
                {
                    offset.Y = 4;
                }
                else if (direction == 2)
                {
                    offset.X = 4;
                }
                else if (direction == 4)
                {
                    offset.X = -4;
                }
                lastoffset = direction;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener gets scaled seconds, so the delayed sound follows Game1.TimeDelta like
            // the other timers.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // The state 100 and above checks come before the Frame check, because Frame is 5 or 0
            // in those states and must not re-enter the crumble branch.
            if (state == 100)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.Timer > 2000)
                {
                    this.Timer = 0;
                    this.Frame = 0;
                    state = 101;
                }
            }
            else if (state > 100)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.Timer > 200)
                {
                    this.Timer = 0;
                    state++;
                    // Frame alternates between 5 and 0 every 200 ms, and the cycle ends on Frame 0
                    // when state 107 wraps to 0.
                    if (state == 102 || state == 104 || state == 106)
                    {
                        Frame = 5;
                    }
                    if (state == 103 || state == 105 || state == 107)
                    {
                        Frame = 0;
                    }
                    if (state == 105)
                    {
                        // The collision-grid cell is indexed [row, column], taken from Z and X in
                        // 64-unit cells, so Position (192, 320) writes cell [5, 3].
                        Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 18;
                    }
                    if (state > 106)
                    {
                        state = 0;
                    }
                }


            }
            else if (Frame > 0 && Frame < 5)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Each crumble frame lasts just over 80 ms, so going from frame 1 to frame 5 takes
                // about 320 ms before the wait begins.
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    Frame++;
                    if (Frame == 5)
                    {
                        state = 100;
                    }
                }
            }
            else
            {
                // Each jolt lasts 140 ms, then the sprite snaps back to its true position.
                if (offsetTimer > 0)
                {
                    offsetTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (offsetTimer <= 0)
                    {
                        offset = new Point(0, 0);
                    }
                }

                if (state > 0 && state < 4)
                {
                    stateTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (stateTimer > 500)
                    {
                        // A random head start of 0 to 299 ms shortens the next shake step.
                        stateTimer = Game1.RandomNumber.Next(300);
                        state++;
                        int direction = Game1.RandomNumber.Next(1, 5);
                        while (direction == lastoffset)
                        {
                            direction = Game1.RandomNumber.Next(1, 5);
                        }
                        if (direction == 1)
                        {
                            offset.Y = -4;
                        }
                        else if (direction == 3)
                        {
                            offset.Y = 4;
                        }
                        else if (direction == 2)
                        {
                            offset.X = 4;
                        }
                        else if (direction == 4)
                        {
                            offset.X = -4;
                        }
                        lastoffset = direction;
                        offsetTimer = 140;
                    }
                }
                else if (state == 4)
                {
                    stateTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // After 600 ms in state 4, the platform jolts again and throws dust.
                    if (stateTimer > 600)
                    {
                        stateTimer = 0;
                        state++;
                        int direction = Game1.RandomNumber.Next(1, 5);
                        while (direction == lastoffset)
                        {
                            direction = Game1.RandomNumber.Next(1, 5);
                        }
                        if (direction == 1)
                        {
                            offset.Y = -4;
                        }
                        else if (direction == 3)
                        {
                            offset.Y = 4;
                        }
                        else if (direction == 2)
                        {
                            offset.X = 4;
                        }
                        else if (direction == 4)
                        {
                            offset.X = -4;
                        }
                        lastoffset = direction;
                        offsetTimer = 140;
                        // Each of the 4 passes puts one dust particle in a thin band along each of
                        // the four tile edges, about 30 units from the centre, so one step makes
                        // 16 particles moving outward.
                        for (int i = 0; i < 4; i++)
                        {
                            int x = Game1.RandomNumber.Next((int)Position.X - 30, (int)Position.X + 30);
                            int y = Game1.RandomNumber.Next((int)Position.Z + 28, (int)Position.Z + 32);
                            int size = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_Dust(new Vector3((float)x, 0f, (float)y), new Vector3(Game1.RandomFloat(-100, 100, 100), 0f, Game1.RandomFloat(0, 100, 100)), new Vector3((float)size, 0f, (float)size), Color.White, 1, 0));
                            x = Game1.RandomNumber.Next((int)Position.X - 30, (int)Position.X + 30);
                            y = Game1.RandomNumber.Next((int)Position.Z - 32, (int)Position.Z - 28);
                            size = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_Dust(new Vector3((float)x, 0f, (float)y), new Vector3(Game1.RandomFloat(50, 100, 100), 0f, Game1.RandomFloat(-100, 0, 100)), new Vector3((float)size, 0f, (float)size), Color.White, 1, 0));
                            x = Game1.RandomNumber.Next((int)Position.X - 32, (int)Position.X - 28);
                            y = Game1.RandomNumber.Next((int)Position.Z - 30, (int)Position.Z + 30);
                            size = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_Dust(new Vector3((float)x, 0f, (float)y), new Vector3(Game1.RandomFloat(-100, -50, 100), 0f, Game1.RandomFloat(-100, 0, 100)), new Vector3((float)size, 0f, (float)size), Color.White, 1, 0));
                            x = Game1.RandomNumber.Next((int)Position.X + 28, (int)Position.X + 32);
                            y = Game1.RandomNumber.Next((int)Position.Z - 30, (int)Position.Z + 30);
                            size = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_Dust(new Vector3((float)x, 0f, (float)y), new Vector3(Game1.RandomFloat(-100, -50, 100), 0f, Game1.RandomFloat(-100, 0, 100)), new Vector3((float)size, 0f, (float)size), Color.White, 1, 0));
                        }
                    }
                }
                else if (state == 5)
                {
                    stateTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (stateTimer > 600)
                    {
                        stateTimer = 0;
                        state++;
                        Frame = 1;
                        // This cell value is written when the crumble animation starts, and state
                        // 105 later writes 18 to the same cell.
                        Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 27;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The frame column is Frame times 16 and the row is IDNumber times 16; the centred
            // origin and scale 4 give a 64x64 sprite, the size of one grid cell.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + offset.X, (int)Position.Z + offset.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + IDNumber * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 2 + Zdepth / 3);
        }
    }
}
