/*
 * Moves a spiked ball back and forth along one axis between an anchor point and an end point,
 * hurting the player on contact. Velocity is settings: X is the signed step per update, Y is the
 * track length, and Z picks one of four track layouts. Whenever the ball reaches an end, it is
 * clamped to it, its step is reversed and thisBounce plays a bounce and a sound. startPosition
 * holds the anchor as (X, Z); it is captured in the constructor, again in Init, and in Update
 * while still zero. Debugging mode outlines the track.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SpikeBall : LevelObject
    {
        /// <summary>
        /// Anchor in the screen plane: X is Position.X, and Y holds Position.Z.
        /// </summary>
        public Vector2 startPosition = Vector2.Zero;
        public SpikeBall(Vector3 position)
        {
            Name = "SpikeBall";
            Position = position;
            startPosition = new Vector2((int)position.X,(int)position.Z);
            // Defaults to 6 pixels per update over a 256-pixel track, using layout 1.
            Velocity = new Vector3(6, 256, 1);
            Size = new Vector3(10, 0, 10);

            Collidable = true;
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        public override void Init()
        {
            // Re-anchors at the current position, so a ball moved after construction measures its
            // track from where it now stands.
            startPosition = new Vector2((int)Position.X, (int)Position.Z);
        }
        public override void onCollision(string xz, Player entity)
        {
            // The damage source is flattened to ground height (Y = 0).
            entity.DamageMe(new Vector3(Position.X,0,Position.Z), 1,8f, false);
        }
        /// <summary>
        /// Enemies touching the ball are left unharmed.
        /// </summary>
        public override void onCollision(string xz, Enemy entity) 
        { 
        }
        public void thisBounce() {
            bounce(4.4f,0.1f,1);
            Game1.playSoundCue("footstep", Position);
        }
        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                if (startPosition == Vector2.Zero)
                {
                    startPosition = new Vector2((int)Position.X, (int)Position.Z);
                }
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                // Layout 1 runs right of the anchor. From X = 100 with step 6 the ball reaches
                // 352, then 358 passes 356. It is clamped to 356, the step becomes -6, and it
                // heads back toward 100.
                if ((int)Velocity.Z == 1)
                {
                    Position.X += Velocity.X;

                    if (Position.X > startPosition.X + Velocity.Y)
                    {
                        Position.X = startPosition.X + Velocity.Y;

                        Velocity.X *= -1;
                        thisBounce();
                    }
                    else if (Position.X < startPosition.X)
                    {
                        Position.X = startPosition.X;

                        Velocity.X *= -1;
                        thisBounce();
                    }
                }
                // Layout 2 runs left of the anchor. With a positive starting step, the first
                // update passes the anchor, clamps to it and reverses, so the ball then heads
                // left.
                if ((int)Velocity.Z == 2)
                {
                    Position.X += Velocity.X;
                    if (Position.X > startPosition.X)
                    {
                        Position.X = startPosition.X;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                    else if (Position.X < startPosition.X - Velocity.Y)
                    {
                        Position.X = startPosition.X - Velocity.Y;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                }
                // Layout 3 runs along Z from the anchor to anchor + length.
                if ((int)Velocity.Z == 3)
                {
                    Position.Z += Velocity.X;
                    if (Position.Z > startPosition.Y + Velocity.Y)
                    {
                        Position.Z = startPosition.Y + Velocity.Y;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                    else if (Position.Z < startPosition.Y)
                    {
                        Position.Z = startPosition.Y;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                }
                // Layout 4 runs along Z toward anchor - length. If the step starts positive, it
                // turns at the anchor on the first update.
                if ((int)Velocity.Z == 4)
                {
                    Position.Z += Velocity.X;
                    if (Position.Z < startPosition.Y - Velocity.Y)
                    {
                        Position.Z = startPosition.Y - Velocity.Y;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                    else if (Position.Z > startPosition.Y)
                    {
                        Position.Z = startPosition.Y;

                        thisBounce();
                        Velocity.X *= -1;
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 15), Color.White, 0f, new Vector2(8), Scale, Se, Position.Z);
            // The pink track overlay is 12 pixels wide and Velocity.Y long. It starts at whichever
            // end has the lower coordinate and is drawn at depth 4000.
            if (Game1.objectEditor.debugging)
            {
                if ((int)Velocity.Z == 1)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y), new Rectangle(0, 0, (int)Velocity.Y, 12), Color.Pink * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None,  4000);
                }
                if ((int)Velocity.Z == 2)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X - Velocity.Y, (int)startPosition.Y), new Rectangle(0, 0,(int)Velocity.Y, 12), Color.Pink * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 4000);
                }
                if ((int)Velocity.Z == 3)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 4000);
                }
                if ((int)Velocity.Z == 4)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y - Velocity.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 4000);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Preview depth is the camera center Y minus 360 plus the mouse Y, so depth follows
            // the cursor's vertical position in the world.
            float depth = (((float)(int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y);
            if ((Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)))
            {
                depth = (depth / 0x40) * 0x40;
            }
            depth = (depth / 4) * 4;
            spriteBatch.Draw(Sprite, new Vector2((int)position.X,(int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16), Color.White, 0, new Vector2(8), Scale, SpriteEffects.None, depth);
        }
    }
}
