/*
 * Defines a hazard that spins arms of orbs around its position and damages the player when the
 * line of any arm crosses the player's rectangle. The constructor starts a looping tween on
 * scaAdd. Update advances that tween, adds a companion CollisionRect on its first call, animates
 * the base sprite, advances the rotation angle and rebuilds orbPositions. Draw and Draw_Lights
 * read the orbPositions list that Update filled, so they show the state from the latest Update.
 * LineIntersectsRect and LineIntersectsLine supply the segment test used for damage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class SpinningOrbs : LevelObject
    {
        /// <summary>
        /// Extra scale added to each orb sprite; the constructor's tween moves it between 0 and 0.5
        /// and back, so the orbs pulse.
        /// </summary>
        private float scaAdd;
        /// <summary>
        /// World-space (X, Z) positions of every orb, cleared and refilled on each Update; the draw
        /// methods only read it.
        /// </summary>
        private List<Vector2> orbPositions = new List<Vector2>();
        /// <summary>
        /// Makes the companion CollisionRect get added once, on the first Update, rather than in
        /// the constructor.
        /// </summary>
        private bool firstrun = true;

        public SpinningOrbs(Vector3 position)
        {
            Name = "SpinningOrbs";
            Position = position;
            //Velocity = rotation speed, rotation start angle using 6.28 as full, Number spheres
            Velocity = new Vector3(.01f, 0, 3); //default rotation .01, start angle 0, default count 3
            Size = new Vector3(14, 5, 8); //vert size is sphere distance from center 
            Collidable = false;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);

            // Tweens scaAdd to 0.5 over 0.1 seconds with sine easing, reflecting back and
            // repeating without end; Update advances the tweener with game time scaled by
            // TimeDelta.
            tweener.Tween(this, new { scaAdd = 0.5f }, 0.1f, 0).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (firstrun)
            { //Create A Collision Rect to Collide
                firstrun = false;
                CollisionRect cr = new CollisionRect(Position + new Vector3(-28, 0, 4));
                cr.Size = new Vector3(13, 0, 8);
                cr.SaveToMap = false;
                Game1.CurrentLevel.LevelObjects.Add(cr);
            }

            // Base sprite animation: Timer gathers scaled milliseconds, and Frame steps through 0
            // to 3, one step each time Timer passes 120.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 120)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3)
                    Frame = 0;
            }

            // Velocity.Y holds the current angle and grows by Velocity.X times TimeDelta on each
            // update, so with the default 0.01 and TimeDelta 1, a full turn of 2π takes about 628
            // updates.
            if (!Game1.camOverrider.doit) //Rotate if we are not forcing camera
                Velocity.Y += Velocity.X * Game1.TimeDelta;

            orbPositions.Clear();
            // Arms are spaced evenly: with Velocity.Z = 3 the offset is 2π/3, about 2.09 radians;
            // with a count of zero the loop below never runs.
            float offsetDegree = MathHelper.TwoPi / Velocity.Z;

            for (int j = 0; j < (int)Velocity.Z; j++)
            {
                // The direction for arm j is scaled by 48, the spacing between orbs; with Size.Y =
                // 5 the inner loop places orbs at 1 to 4 spacings (48, 96, 144 and 192 units out),
                // skipping the center.
                Vector2 vec = AngleToVector(Velocity.Y + (j * offsetDegree)) * 8 * 6;//8 is default hitbox
                //add position to list to draw
                for (int i = 1; i < (int)Size.Y; i++) //y is length from center
                    orbPositions.Add(PositionV2() + vec * i);

                // vec now holds the outermost orb, 192 units out by default, which is the far end
                // of the damage segment.
                vec = PositionV2() + vec * ((int)Size.Y - 1); //Collapse vec into its final position

                // The segment runs from Position (X, Z) to the outermost orb, so contact anywhere
                // along the arm counts, not only contact with an orb sprite.
                if (LineIntersectsRect(new Point((int)Position.X, (int)Position.Z), new Point((int)vec.X, (int)vec.Y), Game1.player.GetRectangle()))
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // The base sprite uses 32x38 cells, at column Frame and row Row, with depth taken from
            // Position.Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + 20), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + Row * 38, 32, 38),
                Color.White, 0, new Vector2(16, 27), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);

            // Each orb draws the 13x13 cell at offset 128 of the sheet, 24 pixels above its
            // position, with depth from its own Y, so orbs in front of or behind the base sort
            // apart.
            for(int i = 0; i<orbPositions.Count; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)orbPositions[i].X, (int)orbPositions[i].Y - 24), new Rectangle(TextureOffset.X + 128, TextureOffset.Y, 13, 13),
                Color.White * Alpha, 0, new Vector2(7), Scale + scaAdd, Se, (orbPositions[i].Y) + Zdepth);   
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Preview at a given screen position: depth comes from the top of the camera view plus
            // a quarter of the mouse Y, and column 0 of the base sprite is drawn at half the pulse
            // scale.
            float y = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                y = y / 64 * 64;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * 38, 32, 38),
                Color.White, 0, new Vector2(16, 27), Scale + scaAdd/2, SpriteEffects.None, y);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Glow pass: the 31x35 cell just after the orb cell (offset 141) is drawn at 40
            // percent white over each orb position.
            for (int i = 0; i < orbPositions.Count; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)orbPositions[i].X, (int)orbPositions[i].Y - 24), new Rectangle(TextureOffset.X + 128+13, TextureOffset.Y, 31, 35),
                Color.White * .4f, 0, new Vector2(16, 22), Scale, Se, 0);
        }


        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            // The segment hits the rectangle if it crosses any of the four edges, or if both ends
            // lie inside, since then no edge is crossed.
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                   (r.Contains(p1) && r.Contains(p2));
        }

        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            // Parametric test: r is where the crossing falls along the first segment and s where
            // it falls along the second, and both lie in 0..1 when the segments meet. Example:
            // (0,0)-(10,0) against (5,-5)-(5,5) gives q 50, d 100, r 0.5, then s 0.5, a hit at
            // (5,0).
            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            // d is zero for parallel or collinear segments, and those count as no intersection
            // even when they overlap.
            if (d == 0)
            {
                return false;
            }

            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }




    }
}
