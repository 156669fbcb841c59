/*
 * A mirror post fires a timed beam at the player, or at a BossCyclops when one is among the
 * level's enemies. Outside code starts a shot by setting the public laserTimer above 0. Update
 * then counts it up in scaled milliseconds, keeps the beam hidden for the first 1000 and grows
 * laserLength toward the target distance, capped at 500. The shot ends after 3500. Update leaves
 * laserEnd, laserLength, laserRotation and desLL for Draw and Draw_Lights, which render the post,
 * its glow overlay and the beam from that same state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class MirrorPost : LevelObject
    {
        /// <summary>
        /// Beam end point in screen space: X is world X and Y is world Z.
        /// </summary>
        Vector2 laserEnd = Vector2.Zero;
        /// <summary>
        /// Milliseconds since the current shot began; 0 means idle, and Update only advances it
        /// once it is already above 0.
        /// </summary>
        public int laserTimer = 0;
        int laserLength = 0;
        float laserRotation = 0f;
        /// <summary>
        /// The beam starts 28 units above the post's base: the emitter point is (Position.X - 0,
        /// Position.Z - 28).
        /// </summary>
        Point laserOffset = new Point(0, 28);
        /// <summary>
        /// Length the beam is growing toward, measured from the emitter to laserEnd after the 500
        /// cap.
        /// </summary>
        int desLL = 0;
        int laserSfxTimer = 0;
        /// <summary>
        /// Alpha of the glow frame drawn over the post. The tween pulses it between 0 and 0.4,
        /// firing pins it at 20, and Update takes 0.01 off it each frame.
        /// </summary>
        public float toastedAlpha = 0;
        float laserWidth;
        int endParticleCount = 0;
        public MirrorPost(Vector3 position)
        {
            Name = "MirrorPost";
            Position = position;
            Size = new Vector3(14.0f, 0.0f, 10.0f);
            Collidable = true;

            FrameSize = new Point(16, 28);
            Center = new Vector2(8, 19);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }

            // Reflect and Repeat make the glow run 0 to 0.4 and back every 0.05 seconds of scaled
            // time, for as long as the object exists.
            tweener.Tween( this, new { toastedAlpha = 0.4f }, 0.05f).Ease(Ease.SineInOut).Reflect().Repeat();
            
        }

        public override void Update(GameTime gameTime)
        {
            // Tween time is scaled by Game1.TimeDelta, so slow-motion or speed-up also slows or
            // speeds the pulse.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds*Game1.TimeDelta);

            if (toastedAlpha > 0) toastedAlpha -= 0.01f;

            // Above 17 the post has only just stopped firing; 0.01 per frame takes 300 frames to
            // get from 20 to 17, and below 17 any new start is cancelled until the glow has
            // faded back to the 0.4 pulse.
            if (toastedAlpha > 0.4f && toastedAlpha < 17)
            {
                laserTimer = 0;
            }

            if (laserTimer > 0)
            {
                // The beam aims at the player unless the enemy list holds a BossCyclops. If there
                // are several, the last one in the list is the target.
                Vector3 playerPos = Game1.player.Position;
                foreach (Enemy e in Game1.CurrentLevel.Enemies)
                {
                    if (e is BossCyclops) playerPos = e.Position;
                }
                // Pinned at 20 every firing frame, so the cancel check above stays inactive until
                // 300 frames after the shot ends.
                toastedAlpha = 20;

                laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                // Phases by timer value: 1 to 1000 is an invisible wind-up, 1000 to 3500 is the
                // visible beam, and above 3500 the shot clears itself and returns before aiming.
                if (laserTimer > 3500)
                {
                    laserLength = 0;
                    laserTimer = 0;
                    return;
                }

                laserEnd = new Vector2(playerPos.X, playerPos.Z);

                if (laserTimer > 1000)
                {
                    laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // While the beam is visible, the sound cue repeats roughly every 225 scaled
                    // milliseconds.
                    if (laserSfxTimer > 225)
                    {
                        laserSfxTimer = 0;
                        Game1.playSoundCue("blank123");
                    }

                    desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                    // When the target is farther than 500, laserEnd is moved to the emitter plus
                    // AngleToVector of the aiming angle times 500, and desLL is measured again
                    // from that point.
                    if (desLL > 500)
                    {
                        laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                        laserEnd = (new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y)) + (AngleToVector(laserRotation) * 500);
                        desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                    }
                    // The beam grows by 32 × TimeDelta per frame. At TimeDelta 1, a 320-long beam
                    // needs 10 frames; the overshoot on the last step is clamped to desLL below.
                    if (laserLength < desLL)
                    {
                        laserLength += (int)(32 * Game1.TimeDelta);
                    }
                    if (laserLength >= desLL)
                    {
                        laserLength = desLL;

                        // Once the beam has reached its end, two dust particles burst within ±12
                        // of the end point every frame.
                        for (int q = 0; q < 2; q++)
                        {
                            Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12, 12), 0, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                        }
                        endParticleCount++;
                        // endParticleCount alternates, so a scorch mark is left every second
                        // frame, and only after 1250 ms so the first quarter-second of contact
                        // leaves none.
                        if (endParticleCount > 1)
                        {
                            endParticleCount = 0;
                            if (laserTimer > 1250) Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                        }
                    }


                    // The angle is recomputed every frame after laserEnd is final, so the beam
                    // keeps tracking a moving target.
                    laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));

                }

            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 0, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
            // Second sprite column, drawn one depth step above the base with toastedAlpha as tint,
            // so the glow pulses or flares over the post.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * toastedAlpha, 0, Center, Scale, SpriteEffects.None, Position.Z + 1 + Zdepth);

            if (laserTimer > 1000)
            {
                // A 12×1 strip stretched to laserLength along Y and rotated by laserRotation; its
                // depth is pushed 200 above the post so the beam sits over nearby objects.
                spriteBatch.Draw(Game1.masterTileset, new Vector2(Position.X - laserOffset.X, Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1),Color.White, laserRotation, new Vector2(6, 1), new Vector2(3+laserWidth, laserLength), SpriteEffects.None, Position.Z + 200 + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2(Position.X - laserOffset.X, Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation + (float)Math.PI, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + 201 + Zdepth);

                if (laserLength >= desLL)
                {
                    // The 16×16 impact flash shows only when the beam has fully reached its end
                    // point.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3+(laserWidth*2), SpriteEffects.None, Position.Z + 201 + Zdepth);
                }

            }
        }
        /// <summary>
        /// Light pass: the same beam, cap and flash shapes from a wider strip of the tileset at 0.4
        /// or 0.3 alpha, with layer depth fixed at 1.0.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White * 0.4f, laserRotation, new Vector2(9, 1), new Vector2(3+laserWidth, laserLength), SpriteEffects.None, 1.0f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + (float)Math.PI, new Vector2(9, 8), new Vector2(3 + laserWidth, 4), SpriteEffects.None, 1.0f);

                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), 3 + (laserWidth * 2), SpriteEffects.None, 1.0f);
                }

            }
        }
    }
}
