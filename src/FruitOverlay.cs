/*
 * A fruit-laden tree top. Frame picks one of five tree types and drives the collision size, frame
 * size and origin set in Init, while Row picks the variant and where its fruit lands. The tree
 * reacts only while Alpha is positive: a strong weapon hit, or the player rolling or dashing into
 * it while facing it, knocks the player back, shakes the camera and calls DropFruit. DropFruit
 * acts once per object: it hides the fruit layer and spawns a PickUpItem and a TreeTopBounce
 * particle for the tree type. Draw layers a fruit sprite over the tree sprite, and the second Draw
 * overload previews the tree under the mouse for placement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class FruitOverlay : LevelObject
    {
        /// <summary>
        /// When set, Draw skips the object outside debugging mode.
        /// </summary>
        public bool hide;
        /// <summary>
        /// Set by DropFruit, so fruit falls only once however many hits or dashes follow.
        /// </summary>
        private bool droppedFruit;

        public FruitOverlay(Vector3 position)
        {
            Name = nameof (FruitOverlay);
            Position = position;
            Size = new Vector3(40f, 16f, 16f);
            FrameSize = new Point(60, 24);
            Center = new Vector2(30f, 24f);
            Zdepth = Game1.RandomFloat(0, 999, 1000f);
            Collidable = false;
            Breakable = true;
            Init();
            // Starting at 0, the tree neither reacts nor draws its fruit layer until Alpha is
            // raised above 0.
            Alpha = 0.0f;
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        /// <summary>
        /// A Frame outside 0 to 4 keeps whatever Size, FrameSize and Center were set before; when
        /// Frame is 0, Init's values replace the constructor's.
        /// </summary>
        public override void Init()
        {
            if (Frame == 0)
            {
                Size = new Vector3(36f, 16f, 18f);
                FrameSize = new Point(60, 24);
                Center = new Vector2(30f, 24f);
            }
            else if (Frame == 1)
            {
                Size = new Vector3(24f, 16f, 10f);
                FrameSize = new Point(32, 24);
                Center = new Vector2(16f, 22f);
            }
            else if (Frame == 2)
            {
                Size = new Vector3(28f, 16f, 10f);
                FrameSize = new Point(48, 24);
                Center = new Vector2(24f, 31f);
            }
            else if (Frame == 3)
            {
                Size = new Vector3(34f, 16f, 18f);
                FrameSize = new Point(51, 28);
                Center = new Vector2(27f, 26f);
            }
            else
            {
                if (Frame != 4)
                    return;
                Size = new Vector3(28f, 16f, 22f);
                FrameSize = new Point(48, 26);
                Center = new Vector2(25f, 20f);
            }
        }

        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            // Hits of 2 damage or less are ignored: damage 3 drops the fruit, but 2 does not.
            if (damage <= 2 || droppedFruit || Alpha <= 0.0)
                return;
            bounce(4.2f, 0.3f, 1);
            Game1.player.DamageMe(Position, 0, 6f, false);
            Game1.Particles.Add(new T_Shockwave(Game1.player.Position, 16, 10, 8, 0.0f, 0));
            Game1.Camera.Shake(6f, 0.96f);
            // Removes the last entry of both FrameOrder and ShadowOrder on each pass, until
            // FrameOrder has a single entry left.
            while (Game1.player.FrameOrder.Count > 1)
            {
                Game1.player.FrameOrder.RemoveAt(Game1.player.FrameOrder.Count - 1);
                Game1.player.ShadowOrder.RemoveAt(Game1.player.ShadowOrder.Count - 1);
            }
            DropFruit();
        }

        public override void Update(GameTime gameTime)
        {
            // Only a rolling player or one with DashTimer above 0 can shake fruit loose this way.
            if ((!Game1.player.Rolling && Game1.player.DashTimer <= 0) || droppedFruit || Alpha <= 0.0)
                return;
            Rectangle playerRect = Game1.player.GetRectangle();
            // The base trigger is the tree's footprint at 4x Size, centred on Position, grown by
            // 32 on each side and a further 32 upward. For Frame 0 at X 400, Z 300 with Size 36 by
            // 18, this gives X 296, Y 200, width 208 and height 168.
            Rectangle triggerRect = new Rectangle((int) Position.X - (int) Size.X * 2 - 32, (int) Position.Z - (int) Size.Z * 2 - 32 - 32, (int) Size.X * 4 + 64, (int) Size.Z * 4 + 64 + 32);
            // Frames 1 and 2 use side margins of 20 and a top 12 higher than the base. Frame 1
            // keeps the base height, so its whole box sits 12 higher, while Frame 2 is 12 taller
            // and keeps the base bottom. Frames 3 and 4 use the base box.
            if (Frame == 1)
                triggerRect = new Rectangle((int) Position.X - (int) Size.X * 2 - 20, (int) Position.Z - (int) Size.Z * 2 - 44 - 32, (int) Size.X * 4 + 40, (int) Size.Z * 4 + 64 + 32);
            else if (Frame == 2)
                triggerRect = new Rectangle((int) Position.X - (int) Size.X * 2 - 20, (int) Position.Z - (int) Size.Z * 2 - 44 - 32, (int) Size.X * 4 + 40, (int) Size.Z * 4 + 64 + 32 + 12);
            if (!triggerRect.Intersects(playerRect) || !Game1.player.IsFacing(Position, 0.3f))
                return;
            Game1.player.ClearPlayer();
            Game1.player.DamageMe(Position, 0, 6f, false);
            Game1.Particles.Add(new T_Shockwave(Game1.player.Position, 16, 10, 8, 0.0f, 0));
            Game1.Camera.Shake(6f, 0.96f);
            DropFruit();
        }

        public void DropFruit()
        {
            // The flag and the zero Alpha close the guards in Update and WeaponCollision and stop
            // Draw from showing the fruit layer.
            droppedFruit = true;
            Alpha = 0.0f;
            Vector3 fruitOffset = Vector3.Zero;
            Game1.playSoundCue("land");
            Game1.Camera.Shake(6f, 0.97f);
            // Each tree type spawns one PickUpItem with its own IDNumber (8, 14, 24, 20 or 36 for
            // Frames 0 to 4) at Position plus an offset picked by Row; a Row outside 1 to 3 leaves
            // the offset at zero.
            if (Frame == 0)
            {
                if (Row == 1)
                    fruitOffset = new Vector3(-64f, 100f, 80f);
                if (Row == 2)
                    fruitOffset = new Vector3(0.0f, 100f, 80f);
                if (Row == 3)
                    fruitOffset = new Vector3(72f, 100f, 80f);
                PickUpItem pickUpItem = new PickUpItem(Position + fruitOffset);
                pickUpItem.IDNumber = 8;
                pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, 20, 8f), 0.0f, Game1.RandomFloat(5, 15, 4f));
                Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
                Game1.Particles.Add(new TreeTopBounce(Position + new Vector3(0.0f, 0.0f, 0.0f), 1));
            }
            else if (Frame == 1)
            {
                if (Row == 1)
                    fruitOffset = new Vector3(-90f, 70f, 0.0f);
                if (Row == 2)
                    fruitOffset = new Vector3(-30f, 40f, 64f);
                if (Row == 3)
                    fruitOffset = new Vector3(50f, 55f, 64f);
                PickUpItem pickUpItem = new PickUpItem(Position + fruitOffset);
                pickUpItem.IDNumber = 14;
                pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, 20, 8f), 0.0f, Game1.RandomFloat(5, 15, 5f));
                // Row 1 of Frame 1, the only offset here with Z of 0, gets its own velocity,
                // passing -20 to -5 for X.
                if (Row == 1)
                    pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, -5, 5f), 0.0f, Game1.RandomFloat(-10, 10, 5f));
                Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
                Game1.Particles.Add(new TreeTopBounce(Position + new Vector3(0.0f, 0.0f, 0.0f), 0));
            }
            else if (Frame == 2)
            {
                if (Row == 1)
                    fruitOffset = new Vector3(-80f, 100f, 60f);
                if (Row == 2)
                    fruitOffset = new Vector3(32f, 100f, 60f);
                if (Row == 3)
                    fruitOffset = new Vector3(72f, 100f, 60f);
                PickUpItem pickUpItem = new PickUpItem(Position + fruitOffset);
                pickUpItem.IDNumber = 24;
                pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, 20, 8f), 0.0f, Game1.RandomFloat(5, 15, 4f));
                Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
                Game1.Particles.Add(new TreeTopBounce(Position + new Vector3(0.0f, 0.0f, 0.0f), 2));
            }
            else if (Frame == 3)
            {
                if (Row == 1)
                    fruitOffset = new Vector3(-64f, 100f, 80f);
                if (Row == 2)
                    fruitOffset = new Vector3(0.0f, 100f, 80f);
                if (Row == 3)
                    fruitOffset = new Vector3(72f, 100f, 80f);
                PickUpItem pickUpItem = new PickUpItem(Position + fruitOffset);
                pickUpItem.IDNumber = 20;
                pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, 20, 8f), 0.0f, Game1.RandomFloat(5, 15, 4f));
                Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
                Game1.Particles.Add(new TreeTopBounce(Position + new Vector3(0.0f, 0.0f, 0.0f), 3));
            }
            else
            {
                // A Frame outside 0 to 4 still plays the sound and shakes the camera, but spawns
                // nothing.
                if (Frame != 4)
                    return;
                if (Row == 1)
                    fruitOffset = new Vector3(-64f, 100f, 80f);
                if (Row == 2)
                    fruitOffset = new Vector3(0.0f, 100f, 80f);
                if (Row == 3)
                    fruitOffset = new Vector3(72f, 100f, 80f);
                PickUpItem pickUpItem = new PickUpItem(Position + fruitOffset);
                pickUpItem.IDNumber = 36;
                pickUpItem.Velocity = new Vector3(Game1.RandomFloat(-20, 20, 8f), 0.0f, Game1.RandomFloat(5, 15, 4f));
                Game1.CurrentLevel.LevelObjects.Add(pickUpItem);
                Game1.Particles.Add(new TreeTopBounce(Position + new Vector3(0.0f, 0.0f, 0.0f), 4));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (hide && !Game1.objectEditor.debugging)
                return;
            // x is the sprite column where each tree type starts, and depthBias is that type's depth
            // bias.
            int x = 0;
            int depthBias = 32;
            if (Frame == 1)
                x = 60;
            else if (Frame == 2)
                x = 92;
            else if (Frame == 3)
            {
                x = 140;
                depthBias = 64;
            }
            else if (Frame == 4)
            {
                x = 191;
                depthBias = 56;
            }
            // The fruit layer is row Row + 3 of the tree's column, so Row 2 draws row 5; in
            // debugging mode it draws row 0 instead, even with Alpha at 0.
            if (Alpha > 0.0 || Game1.objectEditor.debugging)
            {
                int fruitRow = Row + 3;
                if (Game1.objectEditor.debugging)
                    fruitRow = 0;
                spriteBatch.Draw(Sprite, new Vector2((int) Position.X, (int) Position.Z), new Rectangle(TextureOffset.X + x, TextureOffset.Y + fruitRow * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + depthBias + Zdepth);
            }
            // The tree itself is row Row, drawn on every call at 0.1 less depth than the fruit
            // layer so the two sprites never tie.
            spriteBatch.Draw(Sprite, new Vector2((int) Position.X, (int) Position.Z), new Rectangle(TextureOffset.X + x, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + depthBias + Zdepth - 0.1f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth follows the mouse: the camera centre's Y minus 360 plus the mouse's Y.
            float depth = (float) ((int) Game1.Camera.Center.Y - 360 + Input.MousePosition.Y);
            // Left Shift snaps depth down to a multiple of 64, and Right Shift snaps it to the
            // middle of that band. A depth of 150 gives 128 and 160, and holding both keys gives
            // 160, because Right Shift is applied after Left Shift.
            if (Input.IsKeyDown(Keys.LeftShift))
                depth = (float) ((int) depth / 64 * 64);
            if (Input.IsKeyDown(Keys.RightShift))
                depth = (float) ((int) depth / 64 * 64 + 32);
            // The preview always draws row 0 of the tree's column and adds 32 for Frames 0 to 2,
            // 40 for Frame 3 and 44 for Frame 4, while Draw uses 64 and 56 for the last two.
            if (Frame == 0)
                spriteBatch.Draw(Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, depth + 32f);
            else if (Frame == 1)
                spriteBatch.Draw(Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(TextureOffset.X + 60, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, depth + 32f);
            else if (Frame == 2)
                spriteBatch.Draw(Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(TextureOffset.X + 92, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, depth + 32f);
            else if (Frame == 3)
                spriteBatch.Draw(Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(TextureOffset.X + 140, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, depth + 40f);
            else if (Frame == 4)
                spriteBatch.Draw(Sprite, new Vector2((int) position.X, (int) position.Y), new Rectangle(TextureOffset.X + 191, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, depth + 44f);
        }
    }
}
