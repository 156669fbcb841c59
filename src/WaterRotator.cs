/*
 * Rotatable water pipe piece: a sword hit turns it a quarter turn clockwise, and each update it
 * kills water tile particles that reach a closed side or are caught mid-turn, and re-emits tiles
 * that come in through an open side out through the other open sides. Frame picks the piece shape
 * and Row its quarter turn; Init turns that pair into availableDirections, and WeaponCollision
 * rotates the array in step with Row. Direction indices follow MakePWaterTile: 0 is -Z, 1 is +X, 2
 * is +Z, 3 is -X.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class WaterRotator : LevelObject
    {
        /// <summary>
        /// Swipe number of the last sword hit seen, so one swipe turns the rotator at most once.
        /// </summary>
        int lastweaponint;
        /// <summary>
        /// Frames left to draw the small overlay; Update counts it down to 0.
        /// </summary>
        public int showOverlay;
        /// <summary>
        /// Extra draw angle in radians; it is nonzero while the turn animation plays, which blocks
        /// further turns.
        /// </summary>
        public float RotationOffset;
        /// <summary>
        /// Set each Update from the tile under the rotator; while true, player and enemy collision
        /// is skipped.
        /// </summary>
        bool underwater;

        public bool locked;
        public bool[] availableDirections = new bool[4];
        /// <summary>
        /// Rebuilt each Update; marks the side each captured tile came in through.
        /// </summary>
        public bool[] outputtingDirections = new bool[4];

        public WaterRotator(Vector3 position)
        {
            Name = "WaterRotator";
            Position = position;
            Size = new Vector3(12, 12, 12);
            Collidable = true;
            Breakable = true;
            PlayerSlideOff = false;
            Enemy_Collidable = true;

            Row = 0;

            Init();

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
        }

        public override void onCollision(string xz, Player entity)
        { if (!underwater) base.onCollision(xz, entity); }
        public override void onCollision(string xz, Enemy enem)
        { if (!underwater) base.onCollision(xz, enem); }
        /// <summary>
        /// Frame 0 is a straight piece, 1 a corner and 2 a three-way piece; each Row step moves the
        /// open sides one index up. Example: Frame 1, Row 1 opens 1 and 2 (+X and +Z). Other Frame
        /// or Row values leave the array as it was.
        /// </summary>
        public override void Init()
        {
            if (Frame == 0)
            {
                if (Row == 0) { availableDirections = new bool[] { true, false, true, false }; }
                else if (Row == 1) { availableDirections = new bool[] { false, true, false, true }; }
                else if (Row == 2) { availableDirections = new bool[] { true, false, true, false }; }
                else if (Row == 3) { availableDirections = new bool[] { false, true, false, true }; }
            }
            else if (Frame == 1)
            {
                if (Row == 0) { availableDirections = new bool[] { true, true, false, false }; }
                else if (Row == 1) { availableDirections = new bool[] { false, true, true, false }; }
                else if (Row == 2) { availableDirections = new bool[] { false, false, true, true }; }
                else if (Row == 3) { availableDirections = new bool[] { true, false, false, true }; }
            }
            else if (Frame == 2)
            {
                if (Row == 0) { availableDirections = new bool[] { true, true, true, false }; }
                else if (Row == 1) { availableDirections = new bool[] { false, true, true, true }; }
                else if (Row == 2) { availableDirections = new bool[] { true, false, true, true }; }
                else if (Row == 3) { availableDirections = new bool[] { true, true, false, true }; }
            }
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            // Turns only on a new swipe, when no turn animation is running and the rotator isn't
            // locked.
            if (lastweaponint != Game1.player.SwordSwipeNumberObj && RotationOffset == 0 && !locked)
            {
                Row++;
                if (Row > 3) Row = 0;

                // Shifts every entry one index up with the last wrapping to 0, matching the
                // clockwise quarter turn that Row++ gives the sprite.
                bool[] t = new bool[] { availableDirections[3] };
                availableDirections[3] = availableDirections[2];
                availableDirections[2] = availableDirections[1];
                availableDirections[1] = availableDirections[0];
                availableDirections[0] = t[0];


                // Water tiles within 88 pixels of the centre are removed so the flow restarts from
                // the new openings.
                Rectangle r1 = new Rectangle((int)Position.X - 88, (int)Position.Z - 88, 176, 176);
                for (int i = 0; i < Game1.Particles.Count; i++)
                {
                    if (Game1.Particles[i] is P_WaterTile)
                    {
                        Rectangle r2 = Game1.Particles[i].GetRectangle();
                        if (r1.Intersects(r2))
                        { Game1.Particles[i].Alive = false; }
                    }
                }

                // A damage of 999 turns it instantly; otherwise the sprite starts at -pi/2, which
                // with the new Row equals its old angle, and eases to 0 over half a second.
                if (damage != 999)
                {
                    RotationOffset = -(float)Math.PI / 2;
                    Game1.playSoundCue("blank176");
                    tweener.Tween(this, new { RotationOffset = 0 }, 0.5f);
                }
            }
            // Recorded even when the hit was rejected, so the same swipe can't turn it later.
            lastweaponint = Game1.player.SwordSwipeNumberObj;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            underwater = false;
            // Grid cells are 64 pixels; the bounds check keeps the Grid_Collision lookup inside
            // the level, and a cell value of 21 sets underwater.
            int x = ((int)Position.X / 64);
            int y = ((int)Position.Z / 64);
            if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height &&
                Game1.CurrentLevel.Grid_Collision[y, x] == 21)
            { underwater = true; }
            
            if (showOverlay > 0) showOverlay--;

            Rectangle r1 = new Rectangle((int)Position.X - 88, (int)Position.Z - 88, 176, 176);
            for (int i = 0; i < Game1.Particles.Count; i++)
            {
                if (Game1.Particles[i] is P_WaterTile)
                {
                    Rectangle r2 = Game1.Particles[i].GetRectangle();
                    if (r1.Intersects(r2))
                    {
                        // While a turn is animating, every tile in range is killed.
                        if(RotationOffset<0)
                        Game1.Particles[i].Die();


                        // Tiles still in their ignoreColl window, such as fresh ones from
                        // MakePWaterTile, are skipped. A tile moving in direction r enters through
                        // side (r + 2) mod 4, so it dies when that side is closed; e.g. Rotation 0
                        // (moving -Z) needs side 2 open.
                        if (((P_WaterTile)Game1.Particles[i]).ignoreColl < 1)
                        {
                            if (Game1.Particles[i].Rotation == 0 && !availableDirections[2]) Game1.Particles[i].Die();
                            if (Game1.Particles[i].Rotation == 1 && !availableDirections[3]) Game1.Particles[i].Die();
                            if (Game1.Particles[i].Rotation == 2 && !availableDirections[0]) Game1.Particles[i].Die();
                            if (Game1.Particles[i].Rotation == 3 && !availableDirections[1]) Game1.Particles[i].Die();
                        }
                    }
                }
            }

            outputtingDirections = new bool[4];
            r1 = GetRectangle();
            for (int i = 0; i < Game1.Particles.Count; i++)
            {
                if (Game1.Particles[i] is P_WaterTile && ((P_WaterTile)Game1.Particles[i]).ignoreColl < 1)
                {
                    Rectangle r2 = Game1.Particles[i].GetRectangle();
                    if (r1.Intersects(r2))
                    {
                        // Entry side: Rotation 3 (moving -X) gives 5 - 4 = 1, the +X side.
                        int t = (int)Game1.Particles[i].Rotation + 2;
                        if (t > 3) t -= 4;
                        outputtingDirections[t] = true;


                        // The tile is replaced by a new one for each open side other than its
                        // entry side, so a three-way piece entered through an open side turns one
                        // tile into two.
                        if (availableDirections[0] && Game1.Particles[i].Rotation != 2) { Game1.Particles[i].Alive = false; MakePWaterTile(0); }
                        if (availableDirections[1] && Game1.Particles[i].Rotation != 3) { Game1.Particles[i].Alive = false; MakePWaterTile(1); }
                        if (availableDirections[2] && Game1.Particles[i].Rotation != 0) { Game1.Particles[i].Alive = false; MakePWaterTile(2); }
                        if (availableDirections[3] && Game1.Particles[i].Rotation != 1) { Game1.Particles[i].Alive = false; MakePWaterTile(3); }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a water tile at the rotator's centre with speed 4 along dir; ignoreColl of 25
        /// keeps it out of the checks in Update at first, and nothing is added once Particles holds
        /// 500 entries.
        /// </summary>
        void MakePWaterTile(int dir)
        {
            P_WaterTile particle = new P_WaterTile(new Vector3((int)Position.X, 0, (int)Position.Z), new Vector3(0, 0, 0));
            if (dir == 0)
                particle.Velocity = new Vector3(0, 0, -4);
            else if (dir == 1)
                particle.Velocity = new Vector3(4, 0, 0);
            else if (dir == 2)
                particle.Velocity = new Vector3(0, 0, 4);
            else if (dir == 3)
                particle.Velocity = new Vector3(-4, 0, 0);
            particle.Rotation = dir;
            particle.ignoreColl = 25;
            if (Game1.Particles.Count < 500)
                Game1.Particles.Add(particle);

        }

        /// <summary>
        /// Layers use fixed depths: the unrotated base, then the rotated pipe cell at Frame * 48,
        /// the rotated cover cell 144 further right, the lock cover, and last the 16x16 overlay.
        /// Cells are 48 pixels drawn at scale 4 around their centre.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 288, TextureOffset.Y, 48, 48),
                Color.White,
                0,
                new Vector2(24, 24),
                4,
                SpriteEffects.None,
                2.34f);

            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * 48, TextureOffset.Y, 48, 48),
                Color.White,
                Row * (float)Math.PI / 2 + RotationOffset,
                new Vector2(24, 24),
                4,
                SpriteEffects.None,
                2.44f);

            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 144 + Frame * 48, TextureOffset.Y, 48, 48),
                Color.White,
                Row * (float)Math.PI / 2 + RotationOffset,
                new Vector2(24, 24),
                4,
                SpriteEffects.None,
                2.94f);

            if (locked)
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 144 + Frame * 48, TextureOffset.Y + 48, 48, 48),
                Color.White,
                Row * (float)Math.PI / 2 + RotationOffset,
                new Vector2(24, 24),
                4,
                SpriteEffects.None,
                2.95f);

            if (showOverlay > 0)
                spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + 48, 16, 16),
                Color.White,
                Row * (float)Math.PI / 2 + RotationOffset,
                new Vector2(8, 8),
                4,
                SpriteEffects.None,
                8 + Zdepth);
        }

        /// <summary>
        /// Draws the first 48x48 cell unrotated at a given screen position, with depth taken from
        /// the camera's top edge plus a quarter of the mouse Y.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                depth = (depth / 16.0f) * 16.0f;

            spriteBatch.Draw(
                Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X, TextureOffset.Y, 48, 48),
                Color.White,
                0,
                new Vector2(24, 24),
                4,
                SpriteEffects.None,
                depth);
        }
    }
}
