/*
 * Runs a bridge that unfolds one segment at a time once the player comes near from the proper
 * side. Velocity is reused as settings: X is a direction code, Y the full segment count and Z how
 * many segments show so far. Size.Y marks whether the bridge has been triggered. The triggering
 * Update records the object in Game1.Perma_Objects and clears the collision cells the bridge will
 * cover. Later Updates grow Velocity.Z by 0.2 until it reaches Velocity.Y, and Draw repeats one
 * strip per shown segment, spaced 32 pixels apart, along the chosen direction.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class ExtendABridge : LevelObject
    {

        //Position, Size, Velocity, Collidable
        public ExtendABridge(Vector3 position)
        {
            Name = "ExtendABridge";

            Position = position;
            Size = new Vector3(16, 0, 16);

            Enemy_Collidable = true;

            FrameSize = new Point(16,18);
            Center = new Vector2(8,9);

            // Default settings: direction 2, four segments, and one segment already shown, since
            // Draw shows every index below (int)Velocity.Z even before triggering.
            Velocity.X = 2;
            Velocity.Y = 4;
            Velocity.Z = 1;



            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Counts growth steps across updates so the extend sound plays on every tenth one.
        /// </summary>
        int sfxCounter;
        public override void Update(GameTime gameTime)
        {
            //Direction = 1 = down
            //Direction = 2 = left/west
            //Direction = 3 = up/north
            //Direction = 4 = right/east

            //First thing this should do is check to see if the player is close enough and is in the right position to hit the switch.
            if ((int)Size.Y == 0)
            {
                // The player must be within 84 and on the side opposite the growth: for code 1 the
                // player's Z is larger and the bridge grows toward smaller Z, for 3 the reverse,
                // for 2 the player's X is smaller and the bridge grows toward larger X, and for 4
                // the reverse.
                if (GetDistanceToPlayer() < 84)
                {
                    if (((int)Velocity.X == 1 && Game1.player.Position.Z > Position.Z) ||
                         ((int)Velocity.X == 3 && Game1.player.Position.Z < Position.Z) ||
                         ((int)Velocity.X == 2 && Game1.player.Position.X < Position.X) ||
                         ((int)Velocity.X == 4 && Game1.player.Position.X > Position.X)
                        )
                    {
                        // Size.Y becoming 1 makes every later Update take the growth branch, so
                        // the trigger fires only once.
                        Size.Y = 1;
                        Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
                        // Clears the bridge's own cell, then one more cell per two segments along
                        // the growth direction. With four segments, i runs only at 2, so one extra
                        // cell is cleared, which matches four 32-pixel segments spanning two
                        // 64-pixel cells.
                        Game1.CurrentLevel.Grid_Collision[((int)Position.Z / 64), ((int)Position.X / 64)] = 0;

                        if ((int)Velocity.X == 1)
                        {

                            for (int i = 2; i < (int)Velocity.Y; i += 2)
                            {
                                Game1.CurrentLevel.Grid_Collision[((int)Position.Z / 64) - (i / 2), ((int)Position.X / 64)] = 0;
                            }
                        }
                        else if ((int)Velocity.X == 2)
                        {
                            for (int i = 2; i < (int)Velocity.Y; i += 2)
                            {
                                Game1.CurrentLevel.Grid_Collision[((int)Position.Z / 64), ((int)Position.X / 64) + (i / 2)] = 0;
                            }
                        }
                        else if ((int)Velocity.X == 3)
                        {
                            for (int i = 2; i < (int)Velocity.Y; i += 2)
                            {
                                Game1.CurrentLevel.Grid_Collision[((int)Position.Z / 64) + (i / 2), ((int)Position.X / 64)] = 0;
                            }
                        }
                        else if ((int)Velocity.X == 4)
                        {
                            for (int i = 2; i < (int)Velocity.Y; i += 2)
                            {
                                Game1.CurrentLevel.Grid_Collision[((int)Position.Z / 64), ((int)Position.X / 64) - (i / 2)] = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                //Extend the bridge in a little each update

                if (Velocity.Z < Velocity.Y)
                {
                    // Growth runs at 0.2 segments per update, so going from 1 to 4 takes about 15
                    // updates. The sound plays only while growth continues, and the last step
                    // snaps Velocity.Z to the whole count so float drift cannot leave it short.
                    Velocity.Z += 0.2f;
                    sfxCounter++;
                    if (Velocity.Z < Velocity.Y)
                    {
                        if (sfxCounter % 10 == 0)
                        {
                            Game1.playSoundCue("blank132");
                        }
                    }
                    else
                    {
                        Velocity.Z = (int)Velocity.Y;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws segment i only when i is below the truncated Velocity.Z, so segments appear
            // one at a time, for example two segments at Z = 2.6.
            if ((int)Velocity.X == 1)
            {
                for (int i = 0; i < (int)Velocity.Y; i++)
                {
                    if (i < (int)Velocity.Z)
                    {
                        // Two subtractions fold indices up to 23 into 0 to 7, picking one of eight
                        // strip variants in the texture.
                        int x = i;
                        if (x > 7) { x -= 8; }
                        if (x > 7) { x -= 8; }

                        // Vertical bridges (codes 1 and 3) use 16x8 strips from 18 pixels down in
                        // the texture, stacked 32 pixels apart in Z.
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (i * 32)), new Rectangle(TextureOffset.X + (x * 16), TextureOffset.Y + 18, 16, 8), Color.White, 0f, new Vector2(8, 0), Scale, SpriteEffects.None, 5 + Zdepth);
                    }
                }
            }
            else if ((int)Velocity.X == 2)
            {
                for (int i = 0; i < (int)Velocity.Y; i++)
                {
                    if (i < (int)Velocity.Z)
                    {
                        int x = i;
                        if (x > 7) { x -= 8; }
                        if (x > 7) { x -= 8; }

                        // Horizontal bridges (codes 2 and 4) use 8x18 strips from the top row,
                        // spaced 32 pixels apart in X; the origins differ per direction so each
                        // bridge grows out from its own end.
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (i * 32), (int)Position.Z), new Rectangle(TextureOffset.X + (x * 8), TextureOffset.Y, 8, 18), Color.White, 0f, new Vector2(8, 9), Scale, SpriteEffects.None, 5 + Zdepth);
                    }
                }
            }
            else if ((int)Velocity.X == 3)
            {
                for (int i = 0; i < (int)Velocity.Y; i++)
                {
                    if (i < (int)Velocity.Z)
                    {
                        int x = i;
                        if (x > 7) { x -= 8; }
                        if (x > 7) { x -= 8; }

                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + (i * 32)), new Rectangle(TextureOffset.X + (x * 16), TextureOffset.Y + 18, 16, 8), Color.White, 0f, new Vector2(8, 8), Scale, SpriteEffects.None, 5 + Zdepth);
                    }
                }
            }
            else if ((int)Velocity.X == 4)
            {
                for (int i = 0; i < (int)Velocity.Y; i++)
                {
                    if (i < (int)Velocity.Z)
                    {
                        int x = i;
                        if (x > 7) { x -= 8; }
                        if (x > 7) { x -= 8; }

                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X - (i * 32), (int)Position.Z), new Rectangle(TextureOffset.X + (x * 8), TextureOffset.Y, 8, 18), Color.White, 0f, new Vector2(0, 9), Scale, SpriteEffects.None, 5 + Zdepth);
                    }
                }
            }
        }
    }
}
