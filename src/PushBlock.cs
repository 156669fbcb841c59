/*
 * A tile-sized block that the player shoves one 64-unit grid cell at a time. onCollision resolves
 * overlap, nudges the player toward the block's center line, and builds up pushBlockTimer while
 * the player presses into the block from the matching side. Update turns that pressure into a move
 * once it passes 20 and the target cell is open. It then slides the block and the player together
 * 4 units per call, and shows Frame 1 while the block's center sits on a pressure switch. The
 * player's PushingBlock flag and the value 21 in pushBlockTimer together mark a move in progress.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;

    public class PushBlock : LevelObject
    {
        /// <summary>
        /// Push pressure: onCollision adds 2 and Update removes 1, so pushing gains one per update
        /// when both run once per update. The value 21 is reserved to mark a running move and is
        /// not decayed; 10 is the fallback after a failed attempt.
        /// </summary>
        private int pushBlockTimer;
        /// <summary>
        /// Set from Position in Init; the moves in Update leave it unchanged.
        /// </summary>
        public Vector3 startPosition = Vector3.Zero;
        /// <summary>
        /// A stuck block builds no push pressure and does not nudge the player toward its center.
        /// </summary>
        public bool stuck;

        public PushBlock(Vector3 position)
        {
            base.Name = "PushBlock";
            base.Position = position;
            // A 16 by 16 world size drawn at four times scale, so the block spans 64 units, one
            // collision-grid cell.
            base.Size = new Vector3(16f, 0f, 16f);
            base.TwoDimentional = true;
            base.Collidable = true;
            base.PlayerSlideOff = false;
            base.Enemy_Collidable = true;
            if (Game1.USE_TAOS)
            {
                base.TextureOffset = Game1.TextureOffsets[base.Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + base.Name);
            }
            // Row 1 selects the sprite row. onCollision builds pressure only while Row is below
            // 10.
            this.Row = 1;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each frame is a 32 by 32 cell chosen by Frame and Row; the layer depth follows
            // Position.Z.
            spriteBatch.Draw(base.Sprite, new Vector2((int) base.Position.X, (int) base.Position.Z), new Rectangle(base.TextureOffset.X + (this.Frame * 0x20), base.TextureOffset.Y + (this.Row * 0x20), 0x20, 0x20), Color.White, 0f, new Vector2(8f, 15f), 4f, SpriteEffects.None, base.Position.Z + 0.102f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Draws at a given position instead of the world one: a translucent square of the
            // block's size and a centered text label, at layer depths 5999 and 5999.1 so the label
            // sits just above the square.
            spriteBatch.Draw(Game1.square, new Vector2((int) position.X, (int) position.Y), new Rectangle(0, 0, (int) base.Size.X, (int) base.Size.Z), Color.White * 0.3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Push\nBloc", new Vector2((int) position.X, (int) position.Y) + new Vector2(base.Size.X * 2f, base.Size.Z * 2f), Color.Black, 0f, Game1.font0b.MeasureString("Push\nBloc") / 2f, 3f, SpriteEffects.None, 5999.1f);
        }

        public override void Init()
        {
            // Records where the level placed the block.
            this.startPosition = base.Position;
        }

        public override void onCollision(string xz, Player entity)
        {
            // While a move is running, collisions neither add pressure nor push the player out.
            if (!Game1.player.PushingBlock)
            {
                // The player must press toward the block, face it and stand on that side. Pushing
                // down (direction 3) needs the player above the block's top; up (1) needs them
                // below Z + 64; left (4) needs them right of X + 64; right (2) needs them left of
                // X.
                if ((Input.PressingDown() && ((Game1.player.Direction == 3) && (Game1.player.Position.Z < base.Position.Z))) || ((Input.PressingUp() && ((Game1.player.Direction == 1) && (Game1.player.Position.Z > (base.Position.Z + 64f)))) || ((Input.PressingLeft() && ((Game1.player.Direction == 4) && (Game1.player.Position.X > (base.Position.X + 64f)))) || (Input.PressingRight() && ((Game1.player.Direction == 2) && (Game1.player.Position.X < base.Position.X))))))
                {
                    // A roundhouse animation, Row 10 or higher, or a stuck block stops pressure
                    // building, though overlap is still resolved below.
                    if ((Game1.player.CurrentAnimation != Player.Animations.RoundHouse) && ((this.Row < 10) && !this.stuck))
                    {
                        this.pushBlockTimer += 2;
                    }
                }
                if (xz == "z")
                {
                    // Overlap is resolved by the half the entity is on. Past the block's middle (Z
                    // + 32), it goes just below the bottom edge; otherwise it goes just above the
                    // top edge, offset by twice its own Size.Z.
                    if (entity.Position.Z > (base.Position.Z + (base.Size.Z * 2f)))
                    {
                        entity.Position.Z = (base.Position.Z + (base.Size.Z * 4f)) + (entity.Size.Z * 2f);
                    }
                    else
                    {
                        entity.Position.Z = base.Position.Z - (entity.Size.Z * 2f);
                    }
                    // Facing up or down inside the block's width, the player is nudged toward a 28
                    // to 36 band past X. Update needs X strictly between 27 and 37 before it will
                    // move the block. For example, at X + 40 the velocity becomes -1.5.
                    if (((Game1.player.Direction == 1) || (Game1.player.Direction == 3)) && (!this.stuck && ((Game1.player.Position.X > base.Position.X) && (Game1.player.Position.X < (base.Position.X + 64f)))))
                    {
                        if (Game1.player.Position.X > (base.Position.X + 36f))
                        {
                            Game1.player.Velocity.X = -1.5f;
                            return;
                        }
                        if (Game1.player.Position.X < (base.Position.X + 28f))
                        {
                            Game1.player.Velocity.X = 1.5f;
                            return;
                        }
                    }
                }
                else if (xz == "x")
                {
                    // Same resolution along X, against the block's left or right edge.
                    if (entity.Position.X > (base.Position.X + (base.Size.X * 2f)))
                    {
                        entity.Position.X = (base.Position.X + (base.Size.X * 4f)) + (entity.Size.X * 2f);
                    }
                    else
                    {
                        entity.Position.X = base.Position.X - (entity.Size.X * 2f);
                    }
                    // Facing sideways, the player is nudged toward Z between 28 and 36 past the
                    // top, inside the 20 to 44 band Update accepts.
                    if (((Game1.player.Direction == 2) || (Game1.player.Direction == 4)) && (!this.stuck && ((Game1.player.Position.Z > base.Position.Z) && (Game1.player.Position.Z < (base.Position.Z + 64f)))))
                    {
                        if (Game1.player.Position.Z > (base.Position.Z + 36f))
                        {
                            Game1.player.Velocity.Z = -1.5f;
                            return;
                        }
                        if (Game1.player.Position.Z < (base.Position.Z + 28f))
                        {
                            Game1.player.Velocity.Z = 1.5f;
                        }
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Dust spawns at a random point along the block's bottom: X across the 64-unit width,
            // and Z from 60 to 71 below its top.
            int dustX = Game1.RandomNumber.Next((int) base.Position.X, ((int) base.Position.X) + 0x40);
            int dustZ = Game1.RandomNumber.Next(((int) base.Position.Z) + 60, ((int) base.Position.Z) + 0x48);
            int dustSize = Game1.RandomNumber.Next(1, 3);
            // Velocity holds the distance still to travel, set to 64 or -64 by a push. Taking 4
            // per call moves the block and the player by the same 4 units, so a push lasts 16
            // updates and the player stays against the block. A positive value moves the block
            // toward lower coordinates.
            int step = 4;
            if (base.Velocity.X > 0f)
            {
                base.Velocity.X -= step;
                base.Position.X -= step;
                Game1.player.Position.X -= step;
                // Checked after subtracting, so the cue plays at 56, 48 and so on down to 8 and 0:
                // eight times per push, every second step.
                if ((base.Velocity.X % 8f) == 0f)
                {
                    Game1.playSoundCue("blank106");
                }
                Game1.Particles.Add(new P_Dust(new Vector3(dustX, 0f, dustZ), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 100f)), new Vector3(dustSize, 0f, dustSize), Color.White, 1, 0));
            }
            else if (base.Velocity.X < 0f)
            {
                base.Velocity.X += step;
                base.Position.X += step;
                Game1.player.Position.X += step;
                if ((base.Velocity.X % 8f) == 0f)
                {
                    Game1.playSoundCue("blank106");
                }
                Game1.Particles.Add(new P_Dust(new Vector3(dustX, 0f, dustZ), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 100f)), new Vector3(dustSize, 0f, dustSize), Color.White, 1, 0));
            }
            if (base.Velocity.Z > 0f)
            {
                base.Velocity.Z -= step;
                base.Position.Z -= step;
                Game1.player.Position.Z -= step;
                if ((base.Velocity.Z % 8f) == 0f)
                {
                    Game1.playSoundCue("blank106");
                }
                Game1.Particles.Add(new P_Dust(new Vector3(dustX, 0f, dustZ), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 100f)), new Vector3(dustSize, 0f, dustSize), Color.White, 1, 0));
            }
            else if (base.Velocity.Z < 0f)
            {
                base.Velocity.Z += step;
                base.Position.Z += step;
                Game1.player.Position.Z += step;
                if ((base.Velocity.Z % 8f) == 0f)
                {
                    Game1.playSoundCue("blank106");
                }
                Game1.Particles.Add(new P_Dust(new Vector3(dustX, 0f, dustZ), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 100f)), new Vector3(dustSize, 0f, dustSize), Color.White, 1, 0));
            }
            // Pressure decays by one per update, except at 21, which is held for the whole move.
            if ((this.pushBlockTimer > 0) && (this.pushBlockTimer != 0x15))
            {
                this.pushBlockTimer--;
            }
            // New pushes and the end of a move are handled only while the block is still.
            if ((base.Velocity.X == 0f) && (base.Velocity.Z == 0f))
            {
                // The first still update after a move ends it: the player leaves push mode and the
                // pressure is cleared, so the check below cannot fire in the same update.
                if (Game1.player.PushingBlock && (this.pushBlockTimer == 0x15))
                {
                    Game1.player.PushingBlock = false;
                    Game1.player.PushBlockTimer = 0;
                    Game1.player.ClearPlayer();
                    this.pushBlockTimer = 0;
                }
                // Reached after about 21 updates of pushing from 0, or about 11 after a failed
                // attempt left it at 10.
                if (this.pushBlockTimer > 20)
                {
                    // The player must be lined up with the block: for up or down, X strictly
                    // between 27 and 37 past the block's left edge; for left or right, Z strictly
                    // between 20 and 44 past its top.
                    if ((((Game1.player.Direction == 1) || (Game1.player.Direction == 3)) && ((Game1.player.Position.X < (base.Position.X + 37f)) && (Game1.player.Position.X > (base.Position.X + 27f)))) || (((Game1.player.Direction == 2) || (Game1.player.Direction == 4)) && ((Game1.player.Position.Z < (base.Position.Z + 44f)) && (Game1.player.Position.Z > (base.Position.Z + 20f)))))
                    {
                        bool pushed = false;
                        // Tile indices add 4 before dividing by 64, so a block a few units short
                        // of a cell boundary still maps to that cell; for example, X 380 gives 384
                        // / 64 = tile 6.
                        int tileX = ((int) (base.Position.X + 4f)) / 0x40;
                        int tileZ = ((int) (base.Position.Z + 4f)) / 0x40;
                        // Cells of every push block and puzzle platform in the level, this block
                        // included, so a block cannot be pushed onto either.
                        List<Point> occupied = new List<Point>();
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if ((Game1.CurrentLevel.LevelObjects[i] is PushBlock) || (Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform))
                            {
                                occupied.Add(new Point(((int) (Game1.CurrentLevel.LevelObjects[i].Position.X + 4f)) / 0x40, ((int) (Game1.CurrentLevel.LevelObjects[i].Position.Z + 4f)) / 0x40));
                            }
                        }
                        if (Game1.player.Direction == 1)
                        {
                            // The target cell must hold collision value 0 or 20 and be free.
                            // Direction 1 then sets Velocity.Z to 64, which Update spends moving
                            // the block toward lower Z.
                            if (((Game1.CurrentLevel.Grid_Collision[tileZ - 1, tileX] == 0) || (Game1.CurrentLevel.Grid_Collision[tileZ - 1, tileX] == 20)) && !occupied.Contains(new Point(tileX, tileZ - 1)))
                            {
                                base.Velocity.Z = 64f;
                                pushed = true;
                            }
                        }
                        else if (Game1.player.Direction == 3)
                        {
                            if (((Game1.CurrentLevel.Grid_Collision[tileZ + 1, tileX] == 0) || (Game1.CurrentLevel.Grid_Collision[tileZ + 1, tileX] == 20)) && !occupied.Contains(new Point(tileX, tileZ + 1)))
                            {
                                base.Velocity.Z = -64f;
                                pushed = true;
                            }
                        }
                        else if (Game1.player.Direction == 4)
                        {
                            if (((Game1.CurrentLevel.Grid_Collision[tileZ, tileX - 1] == 0) || (Game1.CurrentLevel.Grid_Collision[tileZ, tileX - 1] == 20)) && !occupied.Contains(new Point(tileX - 1, tileZ)))
                            {
                                base.Velocity.X = 64f;
                                pushed = true;
                            }
                        }
                        else if (Game1.player.Direction == 2)
                        {
                            if (((Game1.CurrentLevel.Grid_Collision[tileZ, tileX + 1] == 0) || (Game1.CurrentLevel.Grid_Collision[tileZ, tileX + 1] == 20)) && !occupied.Contains(new Point(tileX + 1, tileZ)))
                            {
                                base.Velocity.X = -64f;
                                pushed = true;
                            }
                        }
                        // A successful push puts the player in push mode with PushBlockTimer 20,
                        // and parks this timer at 21 until the move ends.
                        if (pushed)
                        {
                            Game1.player.ClearPlayer();
                            Game1.player.PushingBlock = true;
                            Game1.player.PushBlockTimer = 20;
                            this.pushBlockTimer = 0x15;
                        }
                        else
                        {
                            // A blocked cell, or a misaligned player below, drops the pressure
                            // back to 10 instead of 0.
                            this.pushBlockTimer = 10;
                        }
                    }
                    else
                    {
                        this.pushBlockTimer = 10;
                    }
                }
            }
            // Frame is recomputed each update: 1 when the block's center (X + 32, Z + 32) lies
            // inside any pressure switch, otherwise 0.
            this.Frame = 0;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is SwitchPressure)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains(((int) base.Position.X) + 0x20, ((int) base.Position.Z) + 0x20))
                    {
                        this.Frame = 1;
                    }
                }
            }
        }
    }
}
